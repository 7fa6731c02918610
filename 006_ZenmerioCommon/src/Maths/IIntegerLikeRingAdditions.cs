/*
 * Builds floor and ceiling division, Euclid's gcd, lcm and small powers out of truncating
 * division, Mod, sign tests and the ring's one.
 */
namespace Zenmerio.Common.Maths {
    public static class IIntegerLikeRingAdditions {
        /// <summary>
        /// Ceiling division as floor plus one when there is a remainder: 7 by 2 gives 3+1 = 4, and
        /// -7 by 2 gives -4+1 = -3.
        /// </summary>
        public static T DivideRoundUp<T>(this T n, T other) where T : IIntegerLikeRing<T> {
            var remainder = n.Mod(other, negativeReturnOk: false);
            var divided = n.DivideRoundDown(other);
            if (remainder.IsZero()) {
                return divided;
            }
            return divided.Plus(n.GetOne());
        }

        /// <summary>
        /// Truncates toward zero, then steps down by one when there is a remainder and the operands
        /// differ in sign: -7 by 2 truncates to -3 and ends at -4.
        /// </summary>
        public static T DivideRoundDown<T>(this T n, T other) where T : IIntegerLikeRing<T> {
            var remainder = n.Mod(other, negativeReturnOk: false);
            var divided = n.DivideRoundTowardsZero(other);
            if (remainder.IsZero()) {
                return divided;
            }
            var signsTheSame = n.IsPositive() == other.IsPositive();
            if (signsTheSame) {
                return divided;
            }
            return divided.Minus(divided.GetOne());
        }

        /// <summary>
        /// Euclid on absolute values, replacing the larger by its remainder: 12 and 18 become 12
        /// and 6, then 0 and 6, returning 6; the gcd of 0 and 0 is 0.
        /// </summary>
        public static numericType GCD<numericType>(this numericType i1, numericType i2) where numericType : IIntegerLikeRing<numericType> {
            i1 = i1.AbsoluteValue();
            i2 = i2.AbsoluteValue();
            while (true) {
                if (i1.IsZero()) {
                    return i2;
                }
                else if (i2.IsZero()) {
                    return i1;
                }
                if (i1.GreaterThan(i2)) {
                    i1 = i1.Mod(i2, negativeReturnOk: false);
                }
                else {
                    i2 = i2.Mod(i1, negativeReturnOk: false);
                }
            }
        }
        /// <summary>
        /// Dividing x by the gcd before multiplying keeps the intermediate smaller than x times y.
        /// </summary>
        public static T LCM<T>(this T x, T y) where T : IIntegerLikeRing<T> {
            var gcd = x.GCD(y);
            return x.DivideRoundTowardsZero(gcd).Times(y);
        }
        public static T PowerNonNegativeExponent<T>(this T x, long exponent) where T : IIntegerLikeRing<T> {
            var result = (exponent == 0L) ? x.GetOne() : x.PowerPositiveExponent(exponent);
            return result;
        }
        public static T GetTwo<T>(this T x) where T : IIntegerLikeRing<T> {
            var one = x.GetOne();
            return one.Plus(one);
        }
    }
}
