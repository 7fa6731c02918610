/*
 * Visitor over tree token kinds: expressions, digits, text, variables and functions.
 * StringWrapper, ListWrapper and SigFigDoubleWrapper get their own overloads, and a separately
 * named VisitWrapper takes Wrapper in general.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.TreeVisitors
{
	public interface ITreeTokenVisitor
	{
		void Visit(TokenExpression visitedToken);
		void Visit(DigitToken visitedToken);
		void Visit(TreeTextToken visitedToken);
		void Visit(VariableToken visitedToken);
		void Visit(FunctionToken visitedToken);
		void VisitWrapper(Wrapper visitedToken);
		void Visit(StringWrapper visitedToken);
		void Visit(ListWrapper visitedToken);
	    void Visit(SigFigDoubleWrapper visitedToken);
	}
}
