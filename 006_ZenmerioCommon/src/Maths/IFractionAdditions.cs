/*
 * Formats a fraction as just its numerator when the denominator equals one, else as
 * numerator/denominator, for example "3/4".
 */
using System;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common.Maths {
    public static class IFractionAdditions {
        public static string ToFractionString<T>(this IFraction<T> fraction) where T : IEquatable<T> {
            var one = fraction.GetOne();
            if (fraction.GetDenominator().Equals(one)) {
                return fraction.GetNumerator().ToString();
            }
            return fraction.GetNumerator() + "/" + fraction.GetDenominator();
        }
    }
}
