/*
 * Builds constant expressions for Kronecker-delta entries and unit vectors. The zeroZero flag
 * decides whether the places off the diagonal hold ConstantExpression.Zero or
 * ConstantExpression.Empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core
{
    internal static class ConstantExpressionAdditions
    {
        public static ConstantExpression KroneckerDelta(int i, int j, bool zeroZero)
        {
            if (i == j)
            {
                return ConstantExpression.One;
            }

            if (zeroZero)
            {
                return ConstantExpression.Zero;
            }

            return ConstantExpression.Empty;
        }

        public static IEnumerable<ConstantExpression> ZeroVector(int size, bool zeroZero)
        {
            return Enumerable.Repeat((ConstantExpression)(zeroZero ? 1 : 0), size);
        }

        /// <summary>
        /// Yields one KroneckerDelta per axis. For axisIndex 1 and dimensions 3 this gives Zero,
        /// One, Zero, or Empty, One, Empty when zeroZero is false; dimensions of zero or less
        /// yields nothing.
        /// </summary>
        public static IEnumerable<ConstantExpression> UnitVector(int axisIndex, int dimensions, bool zeroZero)
        {
            for (int i = 0; i < dimensions; i++)
            {
                var konstant = KroneckerDelta(i, axisIndex, zeroZero);
                yield return konstant;
            }
        }
    }
}
