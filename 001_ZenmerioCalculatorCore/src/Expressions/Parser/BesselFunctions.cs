/*
 * Computes Bessel functions of the first kind (j0, j1, jn) and the second kind (y0, y1, yn) in
 * double precision from fixed approximations. The order 0 and 1 functions split at 8. Below it
 * they use a ratio of two polynomials in x squared; above it, an amplitude factor times a
 * phase-shifted mix of cosine and sine, with polynomials in (8/x) squared. The order n functions
 * reach higher orders from the order 0 and 1 results by recurrence, so their accuracy rests on
 * those four.
 */
using System;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    public class BesselFunctions
    {
        public BesselFunctions()
        {
        }


        /// <summary>
        /// J0 is even, so only ax and x squared enter, and x and -x give the same value.
        /// </summary>
        public static double j0(double x)
        {
            {
                double result = 0;
                double ax = 0;
                double xx = 0;
                double z = 0;
                double w = 0;
                double p = 0;
                double q = 0;

                ax = Math.Abs(x);

                //
                // Rational function approximation
                //
                if ((double)(Math.Abs(x)) < (double)(8))
                {
                    xx = x * x;
                    // p and q are evaluated in nested Horner form. At x = 0 only their constant
                    // terms remain, so the result is 5.7568490574E+10 / 5.7568490411E+10, within
                    // about 3e-9 of 1.
                    p = 5.7568490574E+10 + xx * (-1.3362590354E+10 + xx * (6.51619640700E+08 + xx * (-1.12144241800E+07 + xx * (77392.33017 + xx * (-184.9052456)))));
                    q = 5.7568490411E+10 + xx * (1.02953298500E+09 + xx * (9.49468071800E+06 + xx * (59272.64853 + xx * (267.8532712 + (double)1.00 * xx))));
                    result = p / q;

                }
                else
                {

                    //
                    // Fourier-Bessel representation
                    //
                    z = 8.0 / ax;
                    xx = z * z;
                    // w is the phase. The result is sqrt(c/ax) times (cos(w)·p − z·sin(w)·q); p
                    // stays near 1 and q is small for large ax, so the value decays like
                    // 1/sqrt(ax).
                    w = ax - 0.785398164;
                    p = 1 + xx * (-0.001098628627 + xx * (2.734510407E-05 + xx * (-2.073370639E-06 + xx * 2.093887211E-07)));
                    q = -0.01562499995 + xx * (0.0001430488765 + xx * (-6.911147651E-06 + xx * (7.621095161E-07 - xx * 9.34935152E-08)));
                    result = Math.Sqrt(0.636619772 / ax) * (Math.Cos(w) * p - z * Math.Sin(w) * q);
                }
                return result;
            }
        }




        /// <summary>
        /// J1 is odd. The small-x branch carries the sign through the leading factor x in p, while
        /// the large-x branch works on ax and flips the sign at the end for negative x.
        /// </summary>
        public static double j1(double x)
        {
            {
                double result = 0;
                double ax = 0;
                double xx = 0;
                double z = 0;
                double w = 0;
                double p = 0;
                double q = 0;

                ax = Math.Abs(x);

                //
                // Rational function approximation
                //
                if ((double)(Math.Abs(x)) < (double)(8))
                {
                    xx = x * x;
                    p = x * (7.2362614232E+10 + xx * (-7.895059235E+09 + xx * (2.423968531E+08 + xx * (-2.97261143900E+06 + xx * (15704.4826 + xx * (-30.16036606))))));
                    q = 1.44725228442E+11 + xx * (2.30053517800E+09 + xx * (1.85833047400E+07 + xx * (99447.43394 + xx * (376.9991397 + (double)1.00 * xx))));
                    result = p / q;

                }
                else
                {

                    //
                    // Fourier-Bessel representation
                    //
                    z = 8.0 / ax;
                    w = ax - 2.356194491;
                    xx = z * z;
                    p = 1 + xx * (0.00183105 + xx * (-3.516396496E-05 + xx * (2.457520174E-06 + xx * (-2.40337019E-07))));
                    q = 0.04687499995 + xx * (-0.0002002690873 + xx * (8.449199096E-06 + xx * (-8.8228987E-07 + xx * 1.05787412E-07)));
                    result = Math.Sqrt(0.636619772 / ax) * (Math.Cos(w) * p - z * Math.Sin(w) * q);
                    if (x < 0)
                    {
                        result = -result;
                    }
                }
                return result;
            }
        }





        /// <summary>
        /// Chooses a method by comparing ax with n. When ax &gt; n it recurs upward from J0 and J1;
        /// otherwise it recurs downward and normalizes, because the upward direction loses accuracy
        /// once the order exceeds the argument.
        /// </summary>
        public static double jn(int n, double x)
        {
            {
                double result = 0;
                int k = 0;
                int m = 0;
                double vp = 0;
                double vp0 = 0;
                double vp1 = 0;
                double vm1 = 0;
                double v0 = 0;
                double v1 = 0;
                double ax = 0;
                double sum = 0;
                bool sign = new bool();
                double bignum = 1e+10;
                double smallnum = 1e-10;
                double admissibleerror = 40;

                if (n == 0)
                {
                    result = j0(x);
                    return result;
                }
                if (n == 1)
                {
                    result = j1(x);
                    return result;
                }
                ax = Math.Abs(x);
                // For n of 2 or more the value at zero is exactly 0, and returning here avoids
                // dividing by ax below.
                if ((double)(ax) == (double)(0))
                {
                    result = 0;
                    return result;
                }
                //
                // Upward recurrence
                //
                if ((double)(ax) > (double)(n))
                {
                    vp = 2 / ax;
                    v0 = j0(ax);
                    v1 = j1(ax);
                    // Each step applies J(k+1) = (2k/x)·J(k) − J(k−1). For n = 3 the loop runs k =
                    // 1 and 2 and ends with v1 = J3.
                    for (k = 1; k <= n - 1; k++)
                    {
                        vp0 = k * vp * v1 - v0;
                        v0 = v1;
                        v1 = vp0;
                    }
                    result = v1;

                }
                else
                {

                    //
                    // Downward recurrence
                    //
                    vp = 2 / ax;
                    // m is an even starting order above n. For n = 5, sqrt(200) truncates to 14
                    // and (5 + 14) / 2 = 9, so m = 18.
                    m = 2 * ((n + (int)Math.Sqrt(admissibleerror * n)) / 2);
                    sign = false;
                    result = 0;
                    sum = 0;
                    vp1 = 0;
                    vp0 = vp1;
                    // Starting with 0 above and 1 below gives values proportional to the true
                    // ones; the common scale is fixed after the loop.
                    vm1 = 1;
                    for (k = m; k >= 1; k--)
                    {
                        vp0 = k * vp * vm1 - vp1;
                        vp1 = vm1;
                        vm1 = vp0;
                        // When a value passes 1e10, every running quantity, including the saved
                        // result and the sum, is scaled by 1e-10 together, which keeps their
                        // ratios intact.
                        if (Math.Abs(vm1) > bignum)
                        {
                            vm1 = vm1 * smallnum;
                            vp1 = vp1 * smallnum;
                            result = result * smallnum;
                            sum = sum * smallnum;
                        }
                        // sign is true on odd k, where vm1 holds an even order, so sum collects
                        // the even orders down to order 0.
                        if (sign)
                        {
                            sum = sum + vm1;
                        }
                        sign = !sign;
                        if (k == n)
                        {
                            result = vp1;
                        }
                    }
                    // This forms J0 + 2·(J2 + J4 + ...), which equals 1 for the true values, so
                    // dividing by it normalizes the result.
                    sum = 2 * sum - vm1;
                    result = result / sum;
                }
                // J(n)(−x) = (−1)^n·J(n)(x), so only odd orders change sign, because both
                // recurrences ran on ax.
                if (x < 0 && (double)(n % 2) == (double)(1))
                {
                    result = -result;
                }
                return result;
            }
        }

        /// <summary>
        /// Below 8 the result is a polynomial ratio plus a term in j0(x)·ln x. At x = 0, Math.Log
        /// returns negative infinity, so the result is negative infinity.
        /// </summary>
        public static double y0(double x)
        {
            double result = 0;
            double xx = 0;
            double z = 0;
            double w = 0;
            double p = 0;
            double q = 0;

            //No check that x is non-negative.  Negative x goes to NaN.
            if (x < 8) 
            {
                xx = x * x;
                p = -2957821389 + xx*(7062834065 + xx*(-512359803.6
                    + xx*(10879881.29 + xx*(-86327.92757 + xx*228.4622733))));
                q = 40076544269 + xx*(745249964.8 + xx*(7189466.438
                    + xx*(47447.2647 + xx*(226.1030244 + xx*1.0))));
                result = (p/q) + 0.636619772*j0(x)*Math.Log(x);
            }
            else
            {
                z = 8.0/x;
                w = x - 0.785398164;
                xx = z*z;
                p = 1 + xx*(-0.001098628627 + xx*(2.734510407E-05
                    + xx*(-2.073370639E-06 + xx*2.093887211E-07)));
                q = -0.01562499995 + xx*(0.0001430488765 
                    + xx*(-6.911147651E-06 + xx*(7.621095161E-07 + xx*-9.34945152E-08)));
                result = Math.Sqrt(0.636619772/x)*(Math.Sin(w)*p + z*Math.Cos(w)*q);
            }

            return result;
        }

        public static double y1(double x)
        {
            double result = 0;
            double xx = 0;
            double z = 0;
            double w = 0;
            double p = 0;
            double q = 0;

            //No check that x is non-negative.
            if (x < 8)
            {
                xx = x*x;
                p = x*(-4900604943000 + xx*(1275274390000
                    + xx*(-51534381390 + xx*(734926455.1
                    + xx*(-4237922.726 + xx*8511.937935)))));
                q = 2.4995805700E+13 + xx*(424441966400
                    + xx*(3733650367 + xx*(22459040.02
                    + xx*(102042.605 + xx*(354.9632885+xx)))));
                result = p/q + 0.636619772*(j1(x)*Math.Log(x) - 1/x);
            }
            else
            {
                z = 8.0/x;
                w = x - 2.356194491;
                xx = z*z;
                p = 1 + xx*(0.00183105 + xx*(-3.516396496E-05
                    + xx*(2.457520174E-06 + xx*(-2.40337019E-07))));
                q = 0.04687499995 + xx*(-0.0002002690873 + xx*(8.449199096E-06 
                    + xx*(-8.8228987E-07 + xx*1.05787412E-07)));
                result = Math.Sqrt(0.636619772/x)*(Math.Sin(w)*p + z*Math.Cos(w)*q);
            }

            return result;
        }

        /// <summary>
        /// Yn always recurs upward from Y0 and Y1 with Y(k+1) = (2k/x)·Y(k) − Y(k−1); for n = 2 a
        /// single step gives (2/x)·Y1 − Y0. Upward recurrence suits Y because it grows with order.
        /// </summary>
        public static double yn(int n, double x)
        {
            double result = 0;
            int k = 0;
            double v0 = 0;
            double v1 = 0;
            double vp = 0;

            //No check for negative x

            if (n == 0)
            {
                return y0(x);
            }
            else if (n == 1)
            {
                return y1(x);
            }
            else
            {
                vp = 2 / x;
                v1 = y1(x);
                v0 = y0(x);
                for (k = 1; k < n; k++)
                {
                    result = k * vp * v1 - v0;
                    v0 = v1;
                    v1 = result;
                }
            }

            return v1;

        }

    }
}
