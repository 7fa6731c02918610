/*
 * Tests a value for equality with the one its own type supplies.
 */
using System;

namespace Zenmerio.Common.Maths {
    public static class IGetOneAdditions {
        public static bool IsOne<T>(this T obj) where T : IGetOne<T>, IEquatable<T> {
            return obj.GetOne().Equals(obj);
        }
    }
}
