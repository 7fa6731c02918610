/*
 * Factory methods that build an EvaluationContext. The five public factories differ only in the
 * null-evaluation strategy they install. Each uses ParseError for lex failures and requires a
 * fresh output object unless told otherwise. When no number strategy is passed, one is resolved
 * from the helper.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    static class EvaluationContexts
    {
        /// <summary>
        /// Runs only when the caller passed no strategy, with whatever helper was given, including
        /// the default null.
        /// </summary>
        static NumericalWrapperStrategy ResolveNumberStrategy(IGetWindowModel helper)
        {
            return helper.ResolveNumericalWrapperStrategy();
        }

        /// <summary>
        /// Uses the Complain strategy for null values.
        /// </summary>
        public static EvaluationContext NullComplaining(
            IGetWindowModel helper = null,
            NumericalWrapperStrategy numberStrat = null,
            bool requireThatOutputBeFreshObject = true)
        {
            // An explicitly passed strategy wins; the helper is consulted only when numberStrat is
            // null.
            numberStrat = numberStrat ?? ResolveNumberStrategy(helper);

            return new EvaluationContext(helper, NullEvaluationStrategies.Complain, StringLexFailureHandlings.ParseError,
                numberStrat, requireThatOutputBeFreshObject);
        }

        /// <summary>
        /// Uses the ZeroFunction strategy for null values; otherwise identical to NullComplaining.
        /// </summary>
        public static EvaluationContext NullZeroFunction(
            IGetWindowModel helper = null,
            NumericalWrapperStrategy numberStrat = null,
            bool requireThatOutputBeFreshObject = true)
        {
            numberStrat = numberStrat ?? ResolveNumberStrategy(helper);

            return new EvaluationContext(helper, NullEvaluationStrategies.ZeroFunction, StringLexFailureHandlings.ParseError,
                numberStrat, requireThatOutputBeFreshObject);
        }

        /// <summary>
        /// Uses the Undefined strategy for null values.
        /// </summary>
        public static EvaluationContext NullUndefined(
            IGetWindowModel helper = null,
            NumericalWrapperStrategy numberStrat = null,
            bool requireThatOutputBeFreshObject = true)
        {
            numberStrat = numberStrat ?? ResolveNumberStrategy(helper);

            return new EvaluationContext(helper, NullEvaluationStrategies.Undefined, StringLexFailureHandlings.ParseError,
                numberStrat, requireThatOutputBeFreshObject);
        }

        /// <summary>
        /// Uses the CSharpNull strategy for null values.
        /// </summary>
        public static EvaluationContext NullCSharpNull(
            IGetWindowModel helper = null,
            NumericalWrapperStrategy numberStrat = null,
            bool requireThatOutputBeFreshObject = true)
        {
            numberStrat = numberStrat ?? ResolveNumberStrategy(helper);

            return new EvaluationContext(helper, NullEvaluationStrategies.CSharpNull, StringLexFailureHandlings.ParseError,
                numberStrat, requireThatOutputBeFreshObject);
        }

        /// <summary>
        /// Uses the NullWrapper strategy for null values.
        /// </summary>
        public static EvaluationContext NullNull(
            IGetWindowModel helper = null,
            NumericalWrapperStrategy numberStrat = null,
            bool requireThatOutputBeFreshObject = true)
        {
            numberStrat = numberStrat ?? ResolveNumberStrategy(helper);

            return new EvaluationContext(helper, NullEvaluationStrategies.NullWrapper, StringLexFailureHandlings.ParseError,
                numberStrat, requireThatOutputBeFreshObject);
        }
    }
}
