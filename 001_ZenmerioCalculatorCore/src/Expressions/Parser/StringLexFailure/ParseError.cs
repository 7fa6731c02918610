/*
 * Returns the failed outcome as soon as any item of the expression is a string, and null when none
 * is.
 */
namespace Zenmerio.Calculator.Core.Expressions.Parser.StringLexFailure
{
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;

	internal class ParseError : StringLexFailureHandling
    {
		public ParseError()
        {
		}

        public override ParseOutcome CheckForStringLexFailure(TokenExpression te)
        {
			foreach(var item in te)
			{
				if(item.IsString())
				{
					return ParseOutcomes.Failed;
				}
			}

			return null;
		}
	}
}
