using System;

namespace Zenmerio.Common.Maths {
    /// <summary>
    /// Integers or the like: an ordered ring with whole-number division and remainders.
    /// </summary>
    public interface IIntegerLikeRing<T> : IRing<T>, ISignedAbelianGroup<T>, IEquatable<T>, IDisplayString {
        T DivideRoundTowardsZero(T other);
        T Mod(T other, bool returnNonNegative);
    }
}
