/*
 * Tests a value for equality with its type's own zero; a null value counts as not zero.
 */
using System;

namespace Zenmerio.Common.Maths {
    public static class IGetZeroAdditions {
        public static bool IsZero<T>(this T obj) where T : IGetZero<T>, IEquatable<T> {
            var result = false;
            if (obj != null) {
                T zero = obj.GetZero();
                result = obj.Equals(zero);
            }
            return result;
        }
    }
}
