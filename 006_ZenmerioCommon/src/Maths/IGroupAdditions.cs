/*
 * Derives division and integer powers from a group's multiplication, inverse and one; an exponent
 * of 0 gives one.
 */
namespace Zenmerio.Common.Maths {
    public static class IGroupAdditions {
        public static T DividedBy<T>(this IGroup<T> t, IGroup<T> divideByMe) where T : IGroup<T> {
            var inverse = divideByMe.GetInverse();
            return t.Times(inverse);
        }

        public static T Power<T>(this T t, long exponent) where T : IGroup<T> {
            T result;
            if (exponent == 0) {
                result = t.GetOne();
            }
            else if (exponent > 0) {
                result = t.PowerPositiveExponent(exponent);
            }
            else {
                // A negative exponent raises the inverse to the positive power: x to the -3 is the
                // inverse of x, cubed.
                result = t.GetInverse().PowerPositiveExponent(-exponent);
            }
            return result;
        }
    }
}
