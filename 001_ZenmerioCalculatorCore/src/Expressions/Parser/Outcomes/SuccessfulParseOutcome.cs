/*
 * Parse outcome that holds the parser's main expression context and an info string, and returns
 * that string as its human-readable warning. It always reports a non-empty expression.
 */
namespace Zenmerio.Calculator.Core.Expressions.Parser.Outcomes
{
	internal class SuccessfulParseOutcome : ParseOutcome
	{
        public string Info { get; private set; }

		public SuccessfulParseOutcome(
			Antlr.CalculatorExpressionParser.MainExprContext context,
            string info)
        {
			this.MainExprContext = context;
            Info = info;
		}

		public override bool ExpressionWasEmpty
        {
			get
            {
				return false;
			}
        }

		public override string GetHumanReadableWarning()
		{
			return Info;
		}
    }
}
