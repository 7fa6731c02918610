/*
 * Implements strict mathematical equality: plain == on floats, doubles and complex numbers, so NaN
 * never equals NaN, while error messages never match.
 */
using System;
using System.Numerics;
using Zenmerio.Common.Maths.Numbers;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core
{
    internal class WrapperMathEqualityComparer : WrapperEqualityComparer
    {
        /// <summary>
        /// Two errors are never math-equal, even when their text is identical.
        /// </summary>
        public override Boolean ErrorMessagesAreEqual(String x, String y)
        {
            return false;
        }

        public override Boolean ComplexNumbersAreEqual(Complex x, Complex y)
        {
            return x == y;
        }

        public override Boolean DoublesAreEqual(Double x, Double y)
        {
            return x == y;
        }

        public override Boolean FloatsAreEqual(Single x, Single y)
        {
            return x == y;
        }

        /// <summary>
        /// Delegates to the == operator of the Fraction type.
        /// </summary>
        public override Boolean FractionsAreEqual(Fraction<BigIntegerWrapper> x, Fraction<BigIntegerWrapper> y)
        {
            return x == y;
        }
    }
}
