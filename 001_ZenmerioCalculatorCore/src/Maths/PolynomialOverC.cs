/*
 * Polynomials with complex coefficients, where the coefficient at index k belongs to x^k,
 * supporting Horner evaluation, derivatives, scaling, addition, display and conversion to and from
 * integer polynomials. GetAllRoots finds every root at once with a Durand–Kerner iteration.
 * IterateRootGuesses computes one step from the current set of guesses, and GetAllRoots alternates
 * two lists between calls until a step leaves every guess unchanged. Conversion from integer
 * coefficients goes through double and gives up on values outside its range.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using static System.Math;

namespace Zenmerio.Calculator.Core.Maths
{
    internal class PolynomialOverC : Polynomial<Complex>
    {
        public override Complex GetZero()
        {
            return 0;
        }

        public Complex ValueAt(Complex x)
        {
            Complex retVal = 0;
            var coefficients = Coefficients;
            // Horner's rule from the highest index down. Example: coefficients [1, 2, 3] (1 + 2x +
            // 3x²) at x = 2 give ((0·2 + 3)·2 + 2)·2 + 1 = 17.
            for (var n = coefficients.Count - 1; n >= 0; n--)
            {
                var coefficient = coefficients[n];
                retVal = retVal * x + coefficient;
            }
            return retVal;
        }

        public PolynomialOverC(params Complex[] coefficients) : this(coefficients.ToList()) { }
        public PolynomialOverC(List<Complex> coefficients) : base(coefficients) { }

        /// <summary>
        /// One Durand–Kerner step: each new guess is z_j - f(z_j) / (a_n · Π over k≠j of (z_j -
        /// z_k)). All guesses are computed from oldGuesses and written into newGuesses, which must
        /// already have that many slots. Returns true only when no guess moved.
        /// </summary>
        private bool IterateRootGuesses(ref List<Complex> oldGuesses, ref List<Complex> newGuesses)
        {
            var n = oldGuesses.Count;
            var converged = true;

            if (Coefficients.Count == 0)
            {
                CommonDebug.UnexpectedInputBreakpoint();
                return true;
            }

            var leadingCoeff = Coefficients.Last();

            for (var j = 0; j < n; j++)
            {
                var zj = oldGuesses[j];
                var fzj = ValueAt(zj);
                Complex newZj;
                // A guess where |f| is below 1e-100 is kept unchanged and counts as converged.
                if (fzj.Magnitude < 1e-100)
                {
                    newZj = zj;
                }
                else
                {
                    var denom = leadingCoeff;
                    for (var k = 0; k < n; k++)
                    {
                        if (k != j)
                        {
                            var zk = oldGuesses[k];
                            var zsubjminuszk = zj - zk;

                            denom *= zsubjminuszk;
                        }
                    }

                    var div = fzj / denom;
                    newZj = zj - div;

                    // Convergence requires exact equality, so guesses that keep shifting in their
                    // last bits continue until GetAllRoots reaches its pass limit.
                    if (newZj != zj)
                    {
                        converged = false;
                    }
                }

                newGuesses[j] = newZj;
            }

            return converged;
        }

        
        public List<Complex> GetAllRoots()
        {
            var returnList = new List<Complex>();

            // Degree 0 has no roots, and degree 1 is solved directly as -b/a; e.g. 2x + 4 gives
            // -2.
            var degree = Degree;
            if (degree == 0)
            {
                return returnList;
            }
            if (degree == 1)
            {
                var a = GetCoefficient(1);
                var b = GetCoefficient(0);
                var root = -b / a;
                var returnList2 = new List<Complex>() { root };
                return returnList2;
            }

            var oldGuesses = returnList;
            var newGuesses = new List<Complex>();
            // The starting guesses are successive powers of 0.4 + 0.9i: 1, 0.4 + 0.9i, -0.65 +
            // 0.72i, and so on. Their modulus is below 1, so they are all distinct, which keeps
            // the step's denominator nonzero at the start.
            var realStep = 0.4;
            var imagStep = 0.9;
            var step = new Complex(realStep, imagStep);

            var guess = Complex.One; //1+0i
            for (var i = 0; i < degree; i++)
            {
                oldGuesses.Add(guess);
                newGuesses.Add(Complex.Zero);
                guess *= step;
            }

            // Each pass runs two steps, so the latest values end up back in oldGuesses, which is
            // the list returned. Only the second step's result is checked. After 1000 passes (2000
            // steps), the current guesses are returned even if they have not converged.
            for (var k = 0; k < 1000; k++)
            {
                IterateRootGuesses(ref oldGuesses, ref newGuesses);
                var converged = IterateRootGuesses(ref newGuesses, ref oldGuesses);
                if (converged)
                {
                    break;
                }
            }

            return oldGuesses;
        }

        public Complex GetCoefficient(int degreeOfTerm)
        {
            var coefficients = Coefficients;
            if (degreeOfTerm >= coefficients.Count)
            {
                return Complex.Zero;
            }

            return coefficients[degreeOfTerm];
        }

        /// <summary>
        /// Drops the constant term and multiplies the coefficient at index k by k; e.g. [1, 2, 3]
        /// becomes [2, 6].
        /// </summary>
        public PolynomialOverC Derivative()
        {
            var coefficients = Coefficients;
            var derivativeCoefficients = new List<Complex>();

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

            var returnValue = new PolynomialOverC(derivativeCoefficients);
            return returnValue;
        }

        public PolynomialOverC Times(Complex factor)
        {
            var coefficients = Coefficients;
            var retCoefs = new List<Complex>();

            foreach (var coefficient in coefficients)
            {
                var v = factor * coefficient;
                retCoefs.Add(v);
            }

            var retVal = new PolynomialOverC(retCoefs);
            return retVal;
        }

        public bool IsZero()
        {
            return Coefficients.Count == 0;
        }

        /// <summary>
        /// Writes terms from the highest degree down. TermDisplayString is told whether a term has
        /// already been written, and an empty string from it leaves that flag unchanged.
        /// </summary>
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

                var cCleaned = ComplexAdditions.TermDisplayString(coefficient, tPart, !firstTerm);
                if (cCleaned.Length > 0)
                {
                    firstTerm = false;
                }

                termsString += cCleaned;
            }
            return termsString;
        }

        /// <summary>
        /// Adds coefficient-wise up to the larger degree. Despite their names, shortCoefficients
        /// holds the higher-degree operand and longCoefficients the lower one, so indices above
        /// minD read only from the higher-degree list.
        /// </summary>
        public static PolynomialOverC Sum(PolynomialOverC p1, PolynomialOverC p2)
        {
            var d1 = p1.Degree;
            var d2 = p2.Degree;
            var minD = Min(d1, d2);
            var maxD = Max(d1, d2);

            List<Complex> shortCoefficients;
            List<Complex> longCoefficients;
            if (minD == d1)
            {
                shortCoefficients = p2.Coefficients;
                longCoefficients = p1.Coefficients;
            }
            else
            {
                shortCoefficients = p1.Coefficients;
                longCoefficients = p2.Coefficients;
            }

            var returnCoefficients = new List<Complex>();

            for (var k = 0; k <= maxD; k++)
            {
                Complex termCoefficient;

                if (k <= minD)
                {
                    termCoefficient = shortCoefficients[k] + longCoefficients[k];
                }
                else
                {
                    termCoefficient = shortCoefficients[k];
                }

                returnCoefficients.Add(termCoefficient);
            }

            var returnPoly = new PolynomialOverC(returnCoefficients);
            return returnPoly;
        }

        public PolynomialOverC Plus(PolynomialOverC otherPolynomial)
        {
            return Sum(this, otherPolynomial);
        }

        public static PolynomialOverC Product(PolynomialOverC p1, PolynomialOverC p2)
        {
            return null;
        }

        /// <summary>
        /// Keeps only the real parts. new BigInteger(double) truncates toward zero, so 2.7 becomes
        /// 2 and -2.7 becomes -2, and NaN or infinity throws OverflowException.
        /// </summary>
        public PolynomialOverZ RealPartRoundedDown()
        {
            var inCoefs = Coefficients;
            var outCoefs = new List<BigInteger>();
            foreach (var c in inCoefs)
            {
                var cReal = (double)c.Real;
                var bi = new BigInteger(cReal);
                outCoefs.Add(bi);
            }

            return new PolynomialOverZ(outCoefs);
        }

        /// <summary>
        /// Each integer coefficient must lie within the double range. The first one outside it
        /// triggers the debug breakpoint and returns null. Very large integers lose precision in
        /// the conversion to double.
        /// </summary>
        public static PolynomialOverC FromPolynomialOverZ(PolynomialOverZ overZ)
        {
            var overZCoefficients = overZ.GetCoefficients();
            var asCoefficients = new List<Complex>();

            var min = new BigInteger(double.MinValue);
            var max = new BigInteger(double.MaxValue);

            foreach (var c in overZCoefficients)
            {
                if ((c > max) || (c < min))
                {
                    CommonDebug.UnexpectedInputBreakpoint();
                    return null;
                }
                double asDouble = (double)c;
                var z = new Complex(asDouble, 0);
                asCoefficients.Add(z);
            }

            var retVal = new PolynomialOverC(asCoefficients);
            return retVal;
        }
    }
}
