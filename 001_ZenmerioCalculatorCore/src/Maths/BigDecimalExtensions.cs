/*
 * Converts a BigDecimal, read as the integer N times ten to the power PowerOfTen, into an exact
 * fraction of big integers.
 */
using System;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.Numbers;

namespace Zenmerio.Calculator.Core.Maths {
    public static class BigDecimalExtensions {
        public static Fraction<BigIntegerWrapper> ToBigFraction(this BigDecimal d) {
            int poweroften = d.PowerOfTen;
            BigInteger n = d.N;
            if (n == 0) {
                return new Fraction<BigIntegerWrapper>(new BigIntegerWrapper(0), new BigIntegerWrapper(1));
            }

            // A negative power becomes a denominator: N=125 with PowerOfTen=-2 gives 125/100
            // before Simplify, while PowerOfTen=3 gives 125000/1.
            int absPowerOfTen = Math.Abs(poweroften);
            BigInteger tenToThePower = BigInteger.Pow(10, absPowerOfTen);

            if (poweroften >= 0) {
                return new Fraction<BigIntegerWrapper>(new BigIntegerWrapper(n * tenToThePower), new BigIntegerWrapper(1));
            }
            BigInteger D = tenToThePower;
            return new Fraction<BigIntegerWrapper>(
                new BigIntegerWrapper(n),
                new BigIntegerWrapper(D)).Simplify();
        }



    }
}
