/*
 * Common contract for expression tree tokens. Each reports its TokenType, accepts a tree visitor,
 * clones itself and lists its children. Each also gives its cursor length, the spacing wanted
 * around it when encoded, and how much it changes paren and brace nesting.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
	public interface ITreeToken : ICalculatorToken, IDisplayString, IWindowModelDisplayString, IAttributeCollection
	{
	    TreeTokenType TokenType { get; }
	    void Accept(ITreeTokenVisitor visitor);
		ITreeToken Clone();
		IEnumerable<ITreeToken> GetChildren();
		int GetCursorLength();
		bool IsError();
		bool IsBool();
		bool IsComma();
	    bool IsString();
        int EncodingWantsSpaceBefore();
        int EncodingWantsSpaceAfter();
	    int GetParenNestingLevelChange();
        int GetBraceNestingLevelChange();
	}
}
