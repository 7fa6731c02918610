/*
 * Parse outcome that always reports the expression as empty.
 */
namespace Zenmerio.Calculator.Core.Expressions.Parser.Outcomes
{
	public class EmptyParseOutcome : ParseOutcome
    {
		public override bool ExpressionWasEmpty
        {
			get
            {
				return true;
			}
        }
    }
}
