/*
 * Exposes the two shared comparer instances: math equality, which ErrorWrapper uses by default,
 * and equivalence.
 */
using JetBrains.Annotations;

namespace Zenmerio.Calculator.Core
{
    internal static class WrapperEqualityComparers
    {
        [NotNull]
        public static WrapperEqualityComparer Math { get; } = new WrapperMathEqualityComparer();
        [NotNull]
        public static WrapperEqualityComparer Equivalence { get; } = new WrapperEquivalenceComparer();
    }
}
