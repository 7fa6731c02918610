using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    internal static class CalculatorInputOutputModeAdditions
    {
        /// <summary>
        /// Picks the display form for a result; unknown modes and null expressions fall back to
        /// Identity.
        /// </summary>
        public static IWrapperFunction GetOutputForm(this InputOutputMode mode, TokenExpression expression)
        {
            switch (mode)
            {
                case InputOutputMode.DecimalDecimal:
                    return CalculatorOutputForms.Decimal;
                case InputOutputMode.FractionFraction:
                    return CalculatorOutputForms.Identity;
                case InputOutputMode.FractionMixedNumberStyle:
                    return CalculatorOutputForms.Identity;
                case InputOutputMode.DecimalMixedNumberStyle:
                    return CalculatorOutputForms.MixedNumber;
                // In both auto modes a pure fraction is shown as a decimal, and everything else is
                // left as it is.
                case InputOutputMode.AutoRounding:
                    if (expression != null && expression.IsPureFraction())
                    {
                        return CalculatorOutputForms.Decimal;
                    }

                    return CalculatorOutputForms.Identity;
                case InputOutputMode.Auto:
                    if (expression != null)
                    {
                        if (expression.IsPureFraction())
                        {
                            return CalculatorOutputForms.Decimal;
                        }
                        else if (expression.IsPureDecimal())
                        {
                            return CalculatorOutputForms.Identity;
                        }

                        return CalculatorOutputForms.Identity;
                    }

                    return CalculatorOutputForms.Identity;
                default:
                    return CalculatorOutputForms.Identity;
            }
        }

        /// <summary>
        /// Picks how numbers are represented before evaluation; this grouping is independent of the
        /// output-form grouping above.
        /// </summary>
        public static NumericalWrapperStrategy GetNumericalWrapperStrategy(this InputOutputMode mode)
        {
            switch (mode)
            {
                case InputOutputMode.DecimalDecimal:
                case InputOutputMode.FractionMixedNumberStyle:
                case InputOutputMode.Auto:
                    return NumericalWrapperStrategies.BigIntExceptExponentialNotation;
                case InputOutputMode.FractionFraction:
                case InputOutputMode.AutoRounding:
                case InputOutputMode.DecimalMixedNumberStyle:
                    return NumericalWrapperStrategies.DecimalToBigFraction;
                default:
                    return NumericalWrapperStrategies.DoubleAndComplex;
            }
        }
    }
}
