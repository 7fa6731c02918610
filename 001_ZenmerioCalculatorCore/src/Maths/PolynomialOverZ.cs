/*
 * Polynomials with BigInteger coefficients, where the coefficient at index k belongs to x^k,
 * supporting exact arithmetic and square-free decomposition. GCD scales both operands so their
 * leading coefficients match, subtracts a shifted copy to remove the leading term, and recurses.
 * Reduced then divides out the common content and makes the leading coefficient positive.
 * DivideEvenly performs exact long division, and YunDecomposition chains Derivative, ReducedGCD
 * and DivideEvenly to split the polynomial into square-free factors grouped by multiplicity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Maths
{
    internal class PolynomialOverZ : Polynomial<BigInteger>
    {
        public override BigInteger GetZero()
        {
            return 0;
        }

        /// <summary>
        /// Horner evaluation as in the complex version. BigInteger keeps every step exact, so large
        /// values never overflow.
        /// </summary>
        public BigInteger ValueAt(BigInteger x)
        {
            BigInteger retVal = 0;
            var coefficients = Coefficients;
            for (var n = coefficients.Count - 1; n >= 0; n--)
            {
                var coefficient = coefficients[n];
                retVal = (retVal * x) + coefficient;
            }
            return retVal;
        }

        public PolynomialOverZ(params BigInteger[] coefficients) : this(coefficients.ToList()) { }
        public PolynomialOverZ(List<BigInteger> coefficients) : base(coefficients) { }

        /// <summary>
        /// Multiplies the coefficient at index k by k and drops the constant; e.g. [3, 5, 2] (3 +
        /// 5x + 2x²) gives [5, 4].
        /// </summary>
        public PolynomialOverZ Derivative()
        {
            var coefficients = Coefficients;
            var derivativeCoefficients = new List<BigInteger>();

            var k = 0;
            foreach (var tk in coefficients)
            {
                if (k > 0)
                {
                    var Ktk = tk * k;

                    derivativeCoefficients.Add(Ktk);
                }

                k++;
            }

            var returnValue = new PolynomialOverZ(derivativeCoefficients);
            return returnValue;
        }

        public PolynomialOverZ Times(BigInteger factor)
        {
            var coefficients = Coefficients;
            var retCoefs = new List<BigInteger>();

            foreach (var coefficient in coefficients)
            {
                var v = factor * coefficient;
                retCoefs.Add(v);
            }

            var retVal = new PolynomialOverZ(retCoefs);
            return retVal;
        }


        /// <summary>
        /// Adds coefficient-wise over the longer operand's length. shortCoefficients holds the
        /// operand with more coefficients, so indices at or beyond the smaller count read only from
        /// it; e.g. [1, 2] + [3, 4, 5] gives [4, 6, 5].
        /// </summary>
        public static PolynomialOverZ Sum(PolynomialOverZ p1, PolynomialOverZ p2)
        {
            var c1 = p1.Coefficients.Count;
            var c2 = p2.Coefficients.Count;

            var minCount = Math.Min(c1, c2);
            var maxCount = Math.Max(c1, c2);

            List<BigInteger> shortCoefficients;
            List<BigInteger> longCoefficients;
            if (minCount == c1)
            {
                shortCoefficients = p2.Coefficients;
                longCoefficients = p1.Coefficients;
            }
            else
            {
                shortCoefficients = p1.Coefficients;
                longCoefficients = p2.Coefficients;
            }



            var returnCoefficients = new List<BigInteger>();

            var longCount = longCoefficients.Count;
            for (var k = 0; k < maxCount; k++)
            {
                BigInteger termCoefficient;

                if (k < longCount)
                {
                    termCoefficient = shortCoefficients[k] + longCoefficients[k];
                }
                else
                {
                    termCoefficient = shortCoefficients[k];
                }

                returnCoefficients.Add(termCoefficient);
            }

            var returnPoly = new PolynomialOverZ(returnCoefficients);
            return returnPoly;
        }

        public PolynomialOverZ Plus(PolynomialOverZ otherPolynomial)
        {
            return Sum(this, otherPolynomial);
        }

        /// <summary>
        /// Subtracts by negating every coefficient of the other polynomial and then adding.
        /// </summary>
        public PolynomialOverZ Minus(PolynomialOverZ otherPolynomial)
        {
            var opMinus = otherPolynomial.Times(-1);
            return Plus(opMinus);
        }

        /// <summary>
        /// Returns true only when both coefficient lists have the same length and match index by
        /// index.
        /// </summary>
        public bool EqualsPolynomial(PolynomialOverZ otherPolynomial)
        {
            var l1 = Coefficients;
            var l2 = otherPolynomial.Coefficients;
            bool retVal = true;
            if (l1.Count != l2.Count)
            {
                retVal = false;
            }
            else
            {
                for (int k = 0; k < l2.Count; k ++)
                {
                    if (l1[k] != l2[k])
                    {
                        retVal = false;
                        break;
                    }
                }
            }

            return retVal;
        }

        public static PolynomialOverZ Product(PolynomialOverZ p1, PolynomialOverZ p2)
        {
            throw new BreakingException();
        }

        /// <summary>
        /// Builds coefficient·x^degree as degree zeros followed by the coefficient; e.g. (3, 2)
        /// gives [0, 0, 3].
        /// </summary>
        public static PolynomialOverZ Monomial(BigInteger coefficient, int degree)
        {
            var mList = new List<BigInteger>();

            for (int i = 0; i < degree; i++)
            {
                mList.Add(BigInteger.Zero);
            }

            mList.Add(coefficient);

            var monomial = new PolynomialOverZ(mList);
            return monomial;
        }

        /// <summary>
        /// Multiplies by coefficient·x^degree. Prepending degree zeros shifts every term up, and
        /// each original coefficient is then scaled; e.g. [1, 2] with (3, 2) gives [0, 0, 3, 6].
        /// </summary>
        public PolynomialOverZ TimesMonomial(BigInteger coefficient, int degree)
        {
            var originalList = Coefficients;
            var newList = new List<BigInteger>();

            for (int i = 0; i < degree; i++)
            {
                newList.Insert(0, BigInteger.Zero);
            }

            foreach (var originalCoef in originalList)
            {
                var newCoef = originalCoef * coefficient;
                newList.Add(newCoef);
            }

            var retVal = new PolynomialOverZ(newList);
            return retVal;
        }

        public bool IsZero()
        {
            return Coefficients.Count == 0;
        }

        /// <summary>
        /// True only for a single coefficient equal to 1, i.e. the constant polynomial 1.
        /// </summary>
        public bool IsOne()
        {
            var coefficients = Coefficients;
            var count = coefficients.Count;
            bool retVal = false;
            if (count == 1)
            {
                if (coefficients[0] == BigInteger.One)
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Euclid-style GCD that avoids fractions. A zero operand returns the other one, and a
        /// degree-0 operand is returned as it is. Otherwise both operands are scaled so their
        /// leading coefficients become l1·l2/gcd(l1, l2). Then x^dgap times the lower-degree
        /// operand is subtracted from the higher-degree one to cancel its leading term.
        /// </summary>
        public static PolynomialOverZ GCD(PolynomialOverZ p1, PolynomialOverZ p2)
        {
            var p1d = p1.Degree;
            var p2d = p2.Degree;

            PolynomialOverZ returnPoly;
            if (p1.IsZero())
            {
                returnPoly = p2;
            }
            else if (p2.IsZero())
            {
                returnPoly = p1;
            }
            else if (p1d == 0)
            {
                returnPoly = p1;
            }
            else if (p2d == 0)
            {
                returnPoly = p2;
            }
            else
            {

                var c1 = p1.Coefficients;
                var c2 = p2.Coefficients;

                var l1 = c1.Last();
                var l2 = c2.Last();


                var lGCD = BigInteger.GreatestCommonDivisor(l1, l2);

                // Example: leading coefficients 4 and 6 give lGCD 2, so p1 is multiplied by 3 and
                // p2 by 2, and both leading terms become 12.
                var p1Factor = (l2 / lGCD);
                var p2Factor = (l1 / lGCD);

                var newP1 = p1.Times(p1Factor);
                var newP2 = p2.Times(p2Factor);

                var dgap = p2d - p1d;
                // After the swap, newP1 is the lower-degree scaled operand and dgap is
                // non-negative.
                if (dgap < 0)
                {
                    var swap = newP2;
                    newP2 = newP1;
                    newP1 = swap;
                    dgap *= -1;
                }

                var termToRemove = newP1.TimesMonomial(-1, dgap);
                var newP2prime = newP2.Plus(termToRemove);

                // A zero difference means newP2 equals x^dgap·newP1, so newP1 is the common
                // divisor. Otherwise the recursion continues with the lower-degree original
                // operand and the difference.
                if (newP2prime.IsZero())
                {
                    returnPoly = newP1;
                }
                else
                {
                    var baseP = p1d <= p2d ? p1 : p2;
                    returnPoly = GCD(baseP, newP2prime);
                }
            }

            return returnPoly;
        }


        /// <summary>
        /// GCD's result carries the scale factors introduced by cross-multiplying. Reduced divides
        /// out the common content, leaving a primitive polynomial with a positive leading
        /// coefficient.
        /// </summary>
        public static PolynomialOverZ ReducedGCD(PolynomialOverZ p1, PolynomialOverZ p2)
        {
            var m = GCD(p1, p2);
            var returnPoly = m.Reduced();
            return returnPoly;
        }

        

        /// <summary>
        /// Divides every coefficient by the gcd of the nonzero coefficients, signed to match the
        /// leading coefficient. Example: [4, -6, -2] (-2x² - 6x + 4) has gcd 2 and leading sign -1,
        /// so the factor is -2 and the result is [-2, 3, 1].
        /// </summary>
        public PolynomialOverZ Reduced()
        {
            if (IsZero())
            {
                return this;
            }
            var coefficients = Coefficients;
            var last = coefficients.Last();
            var sign = last.Sign;

            var accumGCD = last;
            foreach (var tj in coefficients)
            {
                if (tj != 0)
                {
                    accumGCD = BigInteger.GreatestCommonDivisor(accumGCD, tj);
                }
            }

            // An already primitive polynomial with a positive leading term returns this same
            // instance, not a copy.
            if (accumGCD == 1 && sign == 1)
            {
                return this;
            }
            var divisionFactor = accumGCD * sign;
            var retCoefs = new List<BigInteger>();
            foreach (var tj in coefficients)
            {
                var dj = tj / divisionFactor;
                retCoefs.Add(dj);
            }
            return new PolynomialOverZ(retCoefs);
        }
        

        /// <summary>
        /// Returns the reduced gcd of the polynomial and its derivative. A zero derivative skips
        /// GCD and is reduced directly.
        /// </summary>
        private PolynomialOverZ DerivativeGCD()
        {
            var derivative = Derivative();
            PolynomialOverZ preReduce;
            if (derivative.IsZero())
            {
                preReduce = derivative;
            }
            else
            {
                preReduce = GCD(this, derivative);
            }

            var retVal = preReduce.Reduced();
            return retVal;
        }


        public override string ToString()
        {
            if (IsZero())
            { 
                return "0";
            }
            var coefficients = Coefficients;
            var ncoef = coefficients.Count;

            string termsString = "";

            bool firstTerm = true;
            for (var k = ncoef - 1; k >= 0; k--)
            {
                var coefficient = coefficients[k];
                string tPart;
                switch (k)
                {
                    case 1:
                        tPart = "x";
                        break;
                    case 0:
                        tPart = "";
                        break;
                    default:
                        tPart = "x^" + k;
                        break;
                }

                var cCleaned = BigIntegerAdditions.TermDisplayString(coefficient, tPart, !firstTerm);
                if (cCleaned.Length > 0)
                {
                    firstTerm = false;
                }

                termsString += cCleaned;
            }
            return termsString;
        }

        public static PolynomialOverZ Zero => new PolynomialOverZ(new List<BigInteger>());
        public static PolynomialOverZ One => new PolynomialOverZ(new List<BigInteger> { BigInteger.One });


        /// <summary>
        /// Exact division by recursive long division. Each step divides the leading coefficients,
        /// subtracts denominator·q·x^(degree gap), divides the remainder again, and adds the
        /// monomial quotients. It throws InvalidOperationException when a leading coefficient does
        /// not divide exactly or a nonzero remainder's degree falls below the denominator's.
        /// </summary>
        public PolynomialOverZ DivideEvenly(PolynomialOverZ denominator)
        {
            // A zero numerator is where the recursion ends once the remainder cancels completely.
            if (IsZero())
            {
                return PolynomialOverZ.Zero;
            }

            if (denominator.IsZero())
            {
                CommonDebug.ShouldNeverHappenBreakpoint();
                throw new DivideByZeroException();
            }

            var numeratorDegree = Degree;
            var denominatorDegree = denominator.Degree;

            var potentialDegree = numeratorDegree - denominatorDegree;

            if (Degree < denominator.Degree)
            {
                throw new InvalidOperationException();
            }

            var numeratorLeading = Coefficients.Last();
            var denominatorLeading = denominator.Coefficients.Last();

            var quotientLeading = numeratorLeading / denominatorLeading;
            if ((quotientLeading * denominatorLeading) != numeratorLeading)
            {
                throw new InvalidOperationException();
            }

            var mulBack = denominator.TimesMonomial(quotientLeading, potentialDegree);
            var remainder = Minus(mulBack);

            var incompleteQuotient = Monomial(quotientLeading, potentialDegree);

            var restOfQuotient = remainder.DivideEvenly(denominator);

            var retVal = incompleteQuotient.Plus(restOfQuotient);
            return retVal;
        }


        /// <summary>
        /// Yun's square-free decomposition: entry i (counting from 1) is the product of the factors
        /// of multiplicity i, and some entries may be the constant 1. It starts from b1 = gcd(f,
        /// f'); if b1 is 1, the polynomial is already square-free and is returned as the only
        /// entry. Otherwise each pass computes t = c - f0', b = gcd(f0, t), f0 = f0/b and c = t/b,
        /// repeating until f0 is constant.
        /// </summary>
        public List<PolynomialOverZ> YunDecomposition()
        {
            if (IsZero())
            {
                throw new DivideByZeroException();
            }
            var retVal = new List<PolynomialOverZ>();

            var derivative = Derivative();
            var b1 = ReducedGCD(this, derivative);
            if (b1.IsOne())
            {
                retVal.Add(this);
            }
            else
            {
                var f0 = DivideEvenly(b1);
                derivative = derivative.DivideEvenly(b1);

                while (f0.Degree != 0)
                {
                    var t = derivative.Minus(f0.Derivative());
                    var b2 = ReducedGCD(f0, t);
                    retVal.Add(b2);
                    f0 = f0.DivideEvenly(b2);
                    derivative = t.DivideEvenly(b2);
                }
            }

            return retVal;
        }
    }
}
