/*
 * Switches a context's number strategy to DecimalToBigFraction, but only when the window is in
 * decimal input/output mode and the token expression is purely decimal. In every other case the
 * existing strategy is left unchanged.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    static class EvaluationContextAdditions
    {
        public static void HackNumericalWrapperStrategy(this EvaluationContext context,
            IGetWindowModel window, TokenExpression te)
        {
            if (window.GetSettingsViaWM().InputOutputMode == InputOutputMode.Decimal)
                if (te.IsPureDecimal())
                    context.NumberStrategy = NumericalWrapperStrategies.DecimalToBigFraction;
        }
    }
}
