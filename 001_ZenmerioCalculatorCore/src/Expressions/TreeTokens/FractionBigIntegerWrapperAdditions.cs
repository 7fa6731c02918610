/*
 * Converts a fraction of big integers to a double even when the numerator or denominator alone is
 * outside double range. It tries a direct division first, then splits the fraction into an integer
 * quotient and a non-negative remainder, scales the remainder fraction down to at most 16 bytes,
 * and adds the two converted parts.
 */
using System;
using System.Linq;
using System.Numerics;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.Numbers;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    static class FractionBigIntegerWrapperAdditions
    {
        public static double ToDouble(this Fraction<BigIntegerWrapper> fraction)
        {
            double result;
            if (fraction.IsNaN())
            {
                result = Double.NaN;
                return result;
            }
            var numerator = fraction.Numerator;
            var denominator = fraction.Denominator;
            var doubleNumerator = numerator.DoublePayload;
            var doubleDenominator = denominator.DoublePayload;

            // Fast path: both parts fit in a double, so 1/3 is simply 1.0 / 3.0.
            if (doubleNumerator.IsFinite() && doubleDenominator.IsFinite())
            {
                result = doubleNumerator / doubleDenominator;
                return result;
            }
            var quotient = numerator.DivideRoundDown(denominator);
            // Mod with negativeReturnOk false keeps the remainder non-negative; for 7/2 the
            // quotient is 3 and the remainder 1.
            var remainder = numerator.Mod(denominator, false);
            var doubleQuotient = quotient.DoublePayload;
            // A zero remainder adds nothing, and an infinite quotient cannot be changed by adding
            // a remainder part below 1.
            if (remainder.IsZero() || !doubleQuotient.IsFinite())
            {
                result = doubleQuotient;
                return result;
            }



            var remainderValue = remainder.GetPayload();
            var denominatorValue = denominator.GetPayload();
            var bytes = denominatorValue.ToByteArray();
            var byteCount = bytes.Count();
            // ToByteArray gives the two's-complement bytes; shifting both parts right by 8 bits
            // per byte beyond 16 keeps their ratio close while bringing them into double range. A
            // 20-byte denominator drops 4 bytes, a 32-bit shift.
            var droppedBytes = Math.Max(byteCount - 16, 0);
            var denominatorValueDroppedBytes = denominatorValue >> (8 * droppedBytes);
            var remainderValueDroppedBytes = remainderValue >> (8 * droppedBytes);
            var remainderDoubleFraction = Fractions.Create(remainderValueDroppedBytes, denominatorValueDroppedBytes);
            var remainderDouble = remainderDoubleFraction.ToDouble();
            
            result = doubleQuotient + remainderDouble;
            return result;
        }
    }
}
