/*
 * Implements an equivalence policy under which matching values compare equal even where IEEE
 * comparison says they differ. Error messages compare by their text, and NaN equals NaN for
 * floats, doubles and complex numbers.
 */
using System;
using System.Numerics;
using Zenmerio.Common;
using Zenmerio.Common.Maths.Numbers;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core
{
    internal class WrapperEquivalenceComparer : WrapperEqualityComparer
    {
        public override Boolean ErrorMessagesAreEqual(String x, String y)
        {
            return x == y;
        }

        public override Boolean FloatsAreEqual(Single x, Single y)
        {
            var areEqual = x == y;
            if (Single.IsNaN(x) && Single.IsNaN(y))
                areEqual = true;
            return areEqual;
        }

        /// <summary>
        /// IEEE == makes NaN unequal to itself, so the case where both are NaN is set to true; 0.0
        /// and -0.0 still compare equal through ==.
        /// </summary>
        public override Boolean DoublesAreEqual(Double x, Double y)
        {
            var areEqual = x == y;
            if (Double.IsNaN(x) && Double.IsNaN(y))
                areEqual = true;
            return areEqual;
        }

        public override Boolean ComplexNumbersAreEqual(Complex x, Complex y)
        {
            var areEqual = x == y;
            if (x.IsNaN() && y.IsNaN())
                areEqual = true;
            return areEqual;
        }

        /// <summary>
        /// Compares the numerators and then the denominators with this comparer and does no
        /// reduction here, so 1/2 and 2/4 differ at this step because their numerators differ.
        /// </summary>
        public override Boolean FractionsAreEqual(Fraction<BigIntegerWrapper> x, Fraction<BigIntegerWrapper> y)
        {
            var areEqual = false;
            var xNum = x.Numerator;
            var yNum = y.Numerator;
            var xDenom = x.Denominator;
            var yDenom = y.Denominator;
            if (xNum.MathEquals(yNum, this))
                if (xDenom.MathEquals(yDenom, this))
                    areEqual = true;
            return areEqual;
        }
    }
}
