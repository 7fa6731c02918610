using System;
using System.Linq;

namespace Zenmerio.Calculator.Core.Maths {
    static class GammaFunction {
        private const double OVERFLOW_INPUT = 171.624;

        private const double LOWER_BREAKPOINT = 0.004;
        private const double UPPER_BREAKPOINT = 171.624;
        /// <summary>
        /// Returns NaN at zero and at negative integers (the poles). Above UPPER_BREAKPOINT it
        /// returns +Infinity because the result overflows a double.
        /// </summary>
        public static double Gamma(double x) {

            if (x <= 0) {
                // the recurrence formula

                int arg = 0;
                double correction = 1;
                // Shifts x up to [0,1) using Gamma(x) = Gamma(x+1)/x. For example x=-1.5 collects
                // the product (-1.5)(-0.5)=0.75, and the result is Gamma(0.5)/0.75.
                while (x < 0) {
                    correction = correction * x;
                    x++;
                    arg++;
                }
                // Landing exactly on zero means x was zero or a negative integer, so this is a
                // pole.
                if (x == 0) {
                    return double.NaN;
                }

                return Gamma(x) / correction;
            } else if (x < LOWER_BREAKPOINT) {
                //
                //   For tiny arguments, 1/gamma(x) can be calculated accurately
                //   without recourse to large numbers.
                //
                double denom = x * (1 + x * (0.5772156649015329 + x * (-0.6558780715202539 + x * (-0.04200263503409524 + x * 0.16653861138229148))));
                return 1.0 / denom;
            } else if (x < UPPER_BREAKPOINT) {
                //
                //   1/gamma() is very well approximated by a continued fraction, and
                //   calculating the fraction from the bottom up avoids any
                //   intermediate calculations with large numbers.
                //

                // Express allowedResults of gamma as Gamma(y + integer) where 1<=y<2.
                // All further calculations will be for this Gamma(y).
                double y_plus_integer = x;
                int y_integer_offset = 0;
                // Arguments below 1 are moved up by one, so the rational approximation below only
                // ever sees y in [1,2).
                bool isNonInteger = (y_plus_integer < 1.0);
                if (isNonInteger) {
                    y_plus_integer = (y_plus_integer + 1.0);
                } else {
                    // For example x=5.3 gives offset 4 and y=1.3. The loop further down then
                    // multiplies by 1.3, 2.3, 3.3 and 4.3 to rebuild Gamma(5.3).
                    y_integer_offset = ((int)(Math.Floor(y_plus_integer))) - 1;
                    y_plus_integer = y_plus_integer - y_integer_offset;
                }

                // c First of all, evaluate the fraction from the bottom up.
                // c Relative to the accuracy of the final value this fraction is used
                // c to beyond its limits in precision, but it can be shown that the
                // c errors introduced by this do not significantly affect the final
                // c value of gamma().

                double[] P = new double[] {
                    -1.716185138865495,
                    24.76565080557592,
                    -379.80425647094563,
                    629.3311553128184,
                    866.9662027904133,
                    -31451.272968848367,
                    -36144.413418691176,
                    66456.14382024054
                };
                double[] Q = new double[]{
                    -30.840230011973897,
                    315.35062697960416,
                    -1015.1563674902192,
                    -3107.771671572311,
                    22538.11842098015,
                    4755.846277527881,
                    -134659.9598649693,
                    -115132.25967555349
                };
                double allowedResult = 0.0d;
                double num = 1.0d;

                // Both polynomials in (y-1) are evaluated by Horner steps at once. P and Q must
                // keep exactly 8 entries each, in this order.
                for (int i=0; i<8; i++) {
                    allowedResult = (allowedResult + P[i]) * (y_plus_integer - 1d);
                    num = num * (y_plus_integer - 1d) + Q[i];
                }
                allowedResult = (allowedResult / num) + 1.0;
                // Gamma(y) is now in allowedResult, we need to know if 
                // we took the isNonInteger branch or not
                

                if (isNonInteger) {
                    // c We have obtained gamma(y+1) - compensate for adding 1 to y
                    allowedResult /= y_plus_integer - 1;
                } else {
                    // c We have obtained gamma(y) - multiply the result by
                    // c y-1, y-2, ..., (y-y_integer_offset)
                    for (int i = 0; i < y_integer_offset; i++) {
                        // The post-increment matters: each pass multiplies by the current y and
                        // then moves it up by one.
                        allowedResult *= (y_plus_integer++);
                    }
                }
                return allowedResult;
            } else if (x > UPPER_BREAKPOINT) {
                return double.PositiveInfinity;
            } else {
                return Math.Exp(LogGamma(x));
            }
        }



        /// <summary>
        /// Returns sin(πx) using odd symmetry and period 2 to bring the argument into [0, 0.5].
        /// Calling Math.Sin on a large x directly would lose more precision to rounding.
        /// </summary>
        static double SinPiTimes(double xIn) {
            if(xIn < 0) {
                return -SinPiTimes(-xIn);
            }
            var xCopy = xIn % 2;
            if (xCopy > 1) {
                return -SinPiTimes(xCopy - 1);
            }
            if (xCopy > .5) {
                return SinPiTimes(1.0 - xCopy);
            }
            return Math.Sin(Math.PI * xCopy);
        }

        static double LogPi = 1.14472988584940017414342735135;

        //
        // Generally the same thing as computing log(gamma(x)) but works better in these cases.
        // The idea is to avoid overflow in the case of x big,
        // takes advantage of log Gamma(x) very close to (x - 0.5) * ln x - x + 0.5 * ln (2 Pi)
        public static double LogGamma(double x) {
            // Returns NaN wherever sin(πx) ≤ 0, because Gamma is negative or has a pole there and
            // its real log does not exist.
            if (x <= 0) {
                // Reflection formula: log Gamma(x) = log(pi) - log(sin(pi x)) - log Gamma(1 - x).

                double logGammaManip = LogGamma(1 - x);
                double sinPi = SinPiTimes(x);
                if (sinPi <= 0) {
                    // Gamma is undefined or negative here, so its log is not real.
                    
                    return double.NaN;
                }

                return LogPi - Math.Log(sinPi) - logGammaManip;
            } else if (x < UPPER_BREAKPOINT) {
                // Inside this range Gamma cannot overflow, so taking the log of the direct value
                // is enough.
                return Math.Log(Math.Abs(Gamma(x)));
            } else {
                // Stirling series, see http://mathworld.wolfram.com/StirlingsApproximation.html

                double[] stirlingCoefficients = new double[] {
                    0.08333333333333333,
                    -0.002777777777777778,
                    7.9365079365079365e-4,
                    -5.952380952380953e-4,
                    8.417508417508417e-4,
                    -0.0019175269175269176,
                    0.00641025641025641,
                    -0.029550653594771242
                };

                // The Stirling correction is a series in 1/x², evaluated from the highest
                // coefficient down. The coefficients are 1/12, -1/360 and so on.
                double xInvSq = 1.0 / (x * x);
                double tmp = stirlingCoefficients[7];

                // Same as calculating Horner's method to get a power series with the coefficients above and xInvSq as
                // a function.
                for (int i=6; i>=0; i--) {
                    tmp *= xInvSq;
                    tmp += stirlingCoefficients[i];
                }

                double uncorrected = tmp / x;
                double halfLogTwoPi = 0.9189385332046728;
                return (x - 0.5) * Math.Log(x) - x + halfLogTwoPi + uncorrected;
            }
        }
    }
}
