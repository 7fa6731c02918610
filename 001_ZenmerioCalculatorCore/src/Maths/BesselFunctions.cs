/*
 * Evaluates Bessel functions of integer order for complex arguments. J_n uses Miller's backward
 * recurrence when |x| is below AsympBoundary and the large-argument asymptotic expansion
 * otherwise. I_n is obtained from J_n at i·x. Y_n combines J_n with a logarithmic term and two
 * sums from BesselYHelper when |x| is small, and uses the same asymptotic routine above the
 * boundary. BesselAsymp serves both J and Y through a flag that shifts the phase and flips the
 * sign.
 */
using System;
using SysComp = System.Numerics.Complex;
using System.Collections.Generic;
using Zenmerio.Common;
using MathNet.Numerics;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Maths
{
    public static class BesselFunctions
    {
        public const double Gamma = 0.577215664901532860606512090082; //Euler's constant
        /// <summary>
        /// Value of |x| at which BesselJ and BesselY switch from the recurrence or series to the
        /// asymptotic expansion; e.g. |x| = 10.9 goes through jMiller, while |x| = 11 goes through
        /// BesselAsymp.
        /// </summary>
        public const double AsympBoundary = 11;
        public const bool ComplexNumbers = true;

        private static SysComp Log(SysComp x)
        {
            return SysComp.Log(x);
        }

        private static SysComp Cos(SysComp x)
        {
            var cos = SysComp.Cos(x);
            return cos;
        }

        public static SysComp Sin(SysComp x)
        {
            return SysComp.Sin(x);
        }

        public static double Abs(SysComp x)
        {
            return SysComp.Abs(x);
        }

        public static SysComp Sqrt(SysComp x)
        {
            return SysComp.Sqrt(x);
        }

        public static SysComp NaN()
        {
            return ComplexAdditions.NaN;
        }

        public static SysComp j0(SysComp x)
        {
            var retVal = BesselJ(0, x);
            return retVal;
        }

        public static SysComp j1(SysComp x)
        {
            var retVal = BesselJ(1, x);
            return retVal;
        }

        /// <summary>
        /// Uses I_n(x) = i^(-n) * J_n(i x), with the factor i^(-n) written as (-i)^n.
        /// </summary>
        public static SysComp BesselI(int n, SysComp x)
        {
            var mx = x * SysComp.ImaginaryOne;

            var jx = BesselJ(n, mx);

            var retVal = ComplexAdditions.IntegerPower(-SysComp.ImaginaryOne, n) * jx;
            return retVal;
        }

        public static SysComp BesselJ(int n, SysComp x)
        {
            SysComp retVal;
            if (Abs(x) < AsympBoundary)
            {

                // jMiller returns J_0..J_m for this x with m at least n + 30, so for a
                // non-negative n the index n always lies inside the list.
                var jKs = jMiller(n, x);
                retVal = jKs[n];
            }
            else
            {
                retVal = BesselJAsymp(n, x);
            }

            return retVal;
        }

        /// <summary>
        /// Computes the Hankel expansion coefficient a_k(nu) = product over m &lt; k of (4nu² -
        /// (2m+1)²) / (8(m+1)), so k = 0 gives 1. Example with nu = 0: k = 1 gives (0 - 1)/8 =
        /// -0.125, and k = 2 gives -0.125 · (0 - 9)/16 = 0.0703125.
        /// </summary>
        private static double coefA(int k, double nu)
        {
            var beforeLoopCoef = 1d;
            var mu4 = 4d * nu * nu;
            for (var m = 0; m < k; m++)
            {
                var length = 2 * m + 1;

                var numFactor = mu4 - (length * length);
                var denomVal = 8 * (m + 1);

                beforeLoopCoef *= numFactor;
                beforeLoopCoef /= denomVal;
            }
            return beforeLoopCoef;
        }

        public static SysComp BesselY(int nu, SysComp x)
        {
            SysComp retVal;

            // Y_n is singular at zero, so x == 0 yields NaN instead of evaluating Log(0).
            if (x == 0)
            {
                retVal = NaN();
            }
            else if (Abs(x) >= AsympBoundary)
            {
                retVal = BesselYAsymp(nu, x);
            }
            else
            {

                var jval = BesselJ(nu, x);

                // Small-|x| series: Y_n = (2/pi)·J_n·(ln(x/2) + Gamma) - FirstSum/pi +
                // SecondSum/pi, with both sums taken from BesselYHelper.
                var frontCoef = 2 / Math.PI * jval;

                var firstHalf =
                    frontCoef * (Log(x / 2) + Gamma);

                var sum1 = BesselYHelper.FirstSum(nu, x);
                var secondHalf = sum1 / Math.PI;

                var sub = firstHalf - secondHalf;

                var sum2 = BesselYHelper.SecondSum(nu, x);


                retVal = sub + (sum2 / Math.PI);
            }
            return retVal;
        }

        public static SysComp BesselJAsymp(double nu, SysComp x)
        {
            return BesselAsymp(nu, x, false);
        }

        // asymptotic approximation for the bessel functions at large Z
        public static SysComp BesselYAsymp(double nu, SysComp x)
        {
            return BesselAsymp(nu, x, true);
        }

        /// <summary>
        /// Sums sqrt(2/(pi x))·[cos(chi)·Σ(-1)^k a_2k/x^2k - sin(chi)·Σ(-1)^k a_(2k+1)/x^(2k+1)]
        /// with chi = x - nu·pi/2 - pi/4. For the second kind, chi uses +pi/4 and the result is
        /// negated, which turns the cos/sin pairing into the sin/cos pairing of Y.
        /// </summary>
        private static SysComp BesselAsymp(double nu, SysComp x, bool secondKind)
        {
            var epsilon = 1d;
            // For integer order and a negative real part, x is mirrored to -x and the result is
            // multiplied by (-1)^nu, following J_n(-x) = (-1)^n J_n(x). Non-integer orders keep x
            // unchanged.
            if (ComplexAdditions.RealPart(x) < 0)
            {
                if (nu == (int)nu)
                {
                    x = -1 * x;
                    if (((int)nu) % 2 != 0)
                    {
                        epsilon = -1;
                    }
                }
            }

            SysComp retVal = 0;

            SysComp c;
            c = -Math.PI / 4;
            if (secondKind)
            {
                c = -c;
                epsilon = -1 * epsilon;
            }
            var chi = x - (nu * Math.PI / 2) + c;
            var co = Cos(chi);
            var si = Sin(chi);

            var k = 0;
            SysComp summand = 1;
            var escape = false;
            // The series is asymptotic and eventually diverges, so summing stops at the first k
            // whose even-order magnitude |a_2k / x^2k| exceeds the smallest magnitude seen so far.
            var smallestTerm = double.MaxValue;

            var zToThe = SysComp.One;

            while (!escape)
            {
                var signFactor = (k % 2 == 0) ? 1 : -1; // (-1)^k
                if (k != 0)
                {
                    // zToThe holds x^(2k). It is built up step by step, so each pass costs one
                    // extra multiplication.
                    zToThe *= x * x;
                }
                var preSin = ((SysComp)coefA(2 * k, nu)) / zToThe;
                var testAbs = Abs(preSin);
                if (testAbs > smallestTerm)
                {
                    escape = true;
                }
                else
                {
                    smallestTerm = testAbs;
                }
                var preCos = ((SysComp)coefA(2 * k + 1, nu)) / (x * zToThe);

                var term1 = co * preSin;
                var term2 = si * preCos;

                var difference = term1 - term2;
                summand = Sqrt(2 / (Math.PI * x)) * difference;

                // The term at which growth was detected is still added, at half weight, before the
                // loop exits.
                if (escape)
                {
                    summand /= 2.0;
                }
                retVal += (summand * signFactor);
                k++;
            }

            retVal *= epsilon;

            if ((nu == 0) && !secondKind && (ComplexAdditions.IsImaginary(x)))
            {
                // this is just numerical error
                retVal = (SysComp)ComplexAdditions.RealPart(retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Returns a list whose k-th entry is J_k(x) for k = 0..m. Working down from k = m with
        /// u_(m+1) = 0, the step u_k = J_k/J_(k-1) = x / (2k - x·u_(k+1)) follows from J_(k-1) +
        /// J_(k+1) = (2k/x)·J_k. Example: n = 2 and |x| = 5 give m = max(32, 38) = 38, so the list
        /// has 39 entries.
        /// </summary>
        public static List<SysComp> jMiller(int n, SysComp x)
        {
            var m = Math.Max(n + 30, (int)(1.6 * Abs(x)) + 30);

            var retList = new List<SysComp>();

            SysComp uk = 0;
            SysComp ans = 0;

            for (var k = m; k >= 1; k--)
            {
                uk = x / (2 * k - x * uk);
                retList.Insert(0, uk);
                // ans accumulates the sum over even j ≥ k of 2·J_j/J_(k-1) in nested form. After k
                // = 1 it equals (2J_2 + 2J_4 + ...)/J_0.
                ans = uk * ans;
                if (k % 2 == 0)
                {
                    ans += 2 * uk;
                }
            }

            // The identity J_0 + 2(J_2 + J_4 + ...) = 1 gives J_0 = 1/(1 + ans), which becomes
            // entry 0.
            retList.Insert(0, 1 / (1 + ans));

            // A running product turns the ratios into values: entry k becomes J_0·u_1·...·u_k =
            // J_k.
            for (var k = 1; k < retList.Count; k++)
            {
                retList[k] *= retList[k - 1];
            }

            return retList;
        }
    }
}
