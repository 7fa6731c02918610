/*
 * String-lex-failure handler that never objects: its check returns null for every expression.
 */
namespace Zenmerio.Calculator.Core.Expressions.Parser.StringLexFailure
{
	using Zenmerio.Calculator.Core.Expressions.TreeTokens;

	internal class Ignore : StringLexFailureHandling
    {
		public Ignore()
        {
		}

        public override ParseOutcome CheckForStringLexFailure(TokenExpression te)
        {
			return null;
		}
	}
}
