/*
 * Extension that turns a BigInteger into a fraction of wrapped big integers with denominator one,
 * so 7 becomes 7/1.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Maths.Numbers;

namespace Zenmerio.Calculator.Core
{
    internal static class CalculatorBigIntegerAdditions
    {
        public static Fraction<BigIntegerWrapper> ToBigFraction(this BigInteger n)
        {
            return new Fraction<BigIntegerWrapper>(Wrappers.BigInteger(n), Wrappers.BigInteger(BigInteger.One));
        }
    }
}
