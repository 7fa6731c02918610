/*
 * Maps an input/output mode to the output form applied to a result and to the numeric strategy
 * used while wrapping numbers. Fraction and Identity modes both use the identity form, so results
 * keep their own type. SmartFraction and SmartIdentity inspect the expression and turn a pure
 * fraction into a decimal. Decimal, Identity and SmartIdentity use the big-integer strategy, the
 * fraction-style modes use big fractions, and any other mode falls back to doubles and complex
 * numbers.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    internal static class CalculatorInputOutputModeAdditions
    {
        public static IWrapperFunction GetOutputForm(this InputOutputMode mode, TokenExpression expression)
        {
            switch (mode)
            {
                case InputOutputMode.Decimal:
                    return CalculatorOutputForms.Decimal;
                case InputOutputMode.Fraction:
                    return CalculatorOutputForms.Identity;
                case InputOutputMode.Identity:
                    return CalculatorOutputForms.Identity;
                case InputOutputMode.MixedNumber:
                    return CalculatorOutputForms.MixedNumber;
                // In both smart modes a pure fraction is shown as a decimal, and everything else is
                // left as it is.
                case InputOutputMode.SmartFraction:
                    // A null expression falls through to the identity form, so callers may pass
                    // null when no expression is at hand.
                    if (expression != null && expression.IsPureFraction())
                    {
                        return CalculatorOutputForms.Decimal;
                    }

                    return CalculatorOutputForms.Identity;
                case InputOutputMode.SmartIdentity:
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

        public static NumericalWrapperStrategy GetNumericalWrapperStrategy(this InputOutputMode mode)
        {
            switch (mode)
            {
                case InputOutputMode.Decimal:
                case InputOutputMode.Identity:
                case InputOutputMode.SmartIdentity:
                    return NumericalWrapperStrategies.BigIntExceptExponentialNotation;
                case InputOutputMode.Fraction:
                case InputOutputMode.SmartFraction:
                case InputOutputMode.MixedNumber:
                    // The three modes that can show fractions or mixed numbers share the strategy
                    // that turns decimal input into big fractions.
                    return NumericalWrapperStrategies.DecimalToBigFraction;
                default:
                    return NumericalWrapperStrategies.DoubleAndComplex;
            }
        }
    }
}
