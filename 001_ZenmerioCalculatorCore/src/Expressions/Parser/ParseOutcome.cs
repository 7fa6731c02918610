/*
 * Describes the result of parsing: an outcome counts as succeeded exactly when it holds a
 * main-expression context, and factories supply successful outcomes carrying an info text.
 */
using Antlr;
using Zenmerio.Calculator.Core.Expressions.Parser.Outcomes;

namespace Zenmerio.Calculator.Core.Expressions.Parser {
    public abstract class ParseOutcome {
        public abstract bool ExpressionWasEmpty { get; }

        public virtual CalculatorExpressionParser.MainExprContext MainExprContext { get; protected set; }
        public bool ParseSucceeded => this.MainExprContext != null;

        public virtual string GetHumanReadableWarning() => "";
    }

    public static class ParseOutcomeAdditions {
        public static bool ParseFailed(this ParseOutcome outcome) => !outcome.ParseSucceeded;
    }

    public static class ParseOutcomes {
        public static ParseOutcome Succeeded(CalculatorExpressionParser.MainExprContext context, string info) =>
            new SuccessfulParseOutcome(context, info);

        /// <summary>
        /// Failed and Empty are single shared instances reused by every caller.
        /// </summary>
        public static ParseOutcome Failed { get; } = new FailedParseOutcome();
        public static ParseOutcome Empty { get; } = new EmptyParseOutcome();
    }
}
