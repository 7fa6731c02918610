/*
 * Raises a monoid element to a positive power by repeated squaring, taking about log2 of the
 * exponent multiplications; a non-positive exponent returns default(T).
 */
namespace Zenmerio.Common.Maths {
    public static class IMonoidAdditions {
        public static T PowerPositiveExponent<T>(this T x, long exponent) where T : IMonoid<T>
        {
            if (exponent <= 0) {
                return default(T);
            } else if (exponent == 1) {
                return x;
            }
            T result;
            var exponentHalfPlus = exponent / 2;
            var xpBase = x.PowerPositiveExponent(exponentHalfPlus);
            if (exponent % 2 == 0) {
                result = xpBase.Times(xpBase);
            } else {
                // For x to the 5 the base is x squared, and the result is x squared times (x
                // squared times x).
                var xpTimesXForOddExponent = xpBase.Times(x);
                result = xpBase.Times(xpTimesXForOddExponent);
            }
            return result;
        }
    }
}
