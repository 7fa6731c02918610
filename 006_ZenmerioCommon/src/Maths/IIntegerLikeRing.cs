using System;

namespace Zenmerio.Common.Maths
{
    /// <summary>
    /// Whole numbers: an ordered ring with division that drops the remainder, and the remainder;
    /// shown by their display string.
    /// </summary>
    public interface IIntegerLikeRing<T> : IRing<T>, ISignedAbelianGroup<T>, IEquatable<T>, IDisplayString
    {
        T DivideRoundTowardsZero(T other);
        /// <summary>
        /// The remainder keeps the sign of the dividend when negativeReturnOk; otherwise it is
        /// made non-negative.
        /// </summary>
        T Mod(T other, bool negativeReturnOk);
    }
}
