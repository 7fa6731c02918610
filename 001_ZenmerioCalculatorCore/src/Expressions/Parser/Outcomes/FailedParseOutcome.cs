/*
 * Parse outcome whose ExpressionWasEmpty is always false; it overrides nothing else.
 */
namespace Zenmerio.Calculator.Core.Expressions.Parser.Outcomes
{
	internal class FailedParseOutcome : ParseOutcome
    {
		public override bool ExpressionWasEmpty
        {
			get
            {
				return false;
			}
        }
    }
}
