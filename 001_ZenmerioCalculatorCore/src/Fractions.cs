/*
 * Builds fractions of BigIntegerWrapper values, either from wrappers or from raw BigInteger
 * values.
 */
using System.Numerics;
using Zenmerio.Common.Maths.Numbers;
using JetBrains.Annotations;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core
{
    internal static class Fractions
    {
        [NotNull]
        public static Fraction<BigIntegerWrapper> Create(BigIntegerWrapper num, BigIntegerWrapper denom)
        {
            return new Fraction<BigIntegerWrapper>(num, denom);
        }

        /// <summary>
        /// Wraps each raw value with Wrappers.BigInteger, then delegates to the overload that takes
        /// wrappers.
        /// </summary>
        [NotNull]
        public static Fraction<BigIntegerWrapper> Create(BigInteger num, BigInteger denom)
        {
            var np = Wrappers.BigInteger(num);
            var dp = Wrappers.BigInteger(denom);
            return Create(np, dp);
        }

        /// <summary>
        /// One shared fraction of 0 over 0, created when the type initialises and returned on every
        /// read.
        /// </summary>
        public static Fraction<BigIntegerWrapper> NaN { get; } =
            new Fraction<BigIntegerWrapper>(Wrappers.BigInteger(0), Wrappers.BigInteger(0));
    }
}
