/*
 * Derives sign tests, absolute value, conditional negation and ordering from a signed group's
 * Compare and zero.
 */
using Zenmerio.Common.Maths;

namespace Zenmerio.Common.Maths {
    public static class ISignedAbelianGroupAdditions {
        /// <summary>
        /// The sign is Compare against zero, so IsNegative, IsPositive and GreaterThan match only
        /// when Compare returns exactly -1 or 1.
        /// </summary>
        public static int GetSign<T>(this ISignedAbelianGroup<T> t) where T : ISignedAbelianGroup<T> {
            var zero = t.GetZero();
            return t.Compare(zero);
        }

        public static bool IsNegative<T>(this ISignedAbelianGroup<T> t) where T : ISignedAbelianGroup<T> {
            return t.GetSign() == -1;
        }

        public static T NegateIf<T>(this T t, bool really) where T : ISignedAbelianGroup<T> {
            if (really) {
                return t.GetNegation();
            }
            return t;
        }

        public static bool IsPositive<T>(this ISignedAbelianGroup<T> t) where T : ISignedAbelianGroup<T> {
            return t.GetSign() == 1;
        }

        /// <summary>
        /// Negates only values whose sign is -1, so zero and positive values come back as they are.
        /// </summary>
        public static T AbsoluteValue<T>(this T t) where T : ISignedAbelianGroup<T> {
            var result = t;
            if (result.IsNegative()) {
                result = t.GetNegation();
            }
            return result;
        }

        public static bool GreaterThan<T>(this T t, T other) where T : ISignedAbelianGroup<T> {
            return t.Compare(other) == 1;
        }
    }
}
