/*
 * Stores a fraction as a mutable pair of longs, kept exactly as given, and offers a
 * continued-fraction approximation of a double, gcd simplification, multiplication,
 * cross-multiplied equality and several display forms. A zero denominator marks an undefined
 * value, as NaN builds: Simplify copies it unchanged, and MathEquals finds it unequal to
 * everything, itself included.
 */
using System;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common.Maths {
    public class LongFraction : IFraction<long> {
        public long Numerator { get; set; }

        public long Denominator { get; set; }

        public long GetNumerator() {
            return Numerator;
        }

        public long GetDenominator() {
            return Denominator;
        }

        public long GetOne() {
            return 1;
        }

        public long GetZero() {
            return 0L;
        }

        /// <summary>
        /// Returns null for zero, non-finite values or magnitudes above 1e8, or when no convergent
        /// meets the accuracy goal for its denominator; the sign is removed first and reapplied to
        /// the numerator.
        /// </summary>
        public static LongFraction FromDouble(double x) {
            var absoluteValueOfX = x;
            LongFraction result;
            var tooBig = Math.Abs(x) > 1E+08;
            if (tooBig || x == 0.0 || !x.IsFinite())
            {
                result = null;
            }
            else
            {
                long sign = Math.Sign(x);
                x *= sign;
                var num = (long) x;
                x -= num;
                long den = 1;
                // num/den and pnm1/pnm2 hold the current and previous convergents, seeded with the
                // integer part over 1 and the usual 1/0 before it.
                long pnm1 = 1;
                long pnm2 = 0L;
                var absoluteAccuracy = Math.Abs((double) num/den - Math.Abs(absoluteValueOfX));
                // Stops once the error is below 1e-12 or the denominator reaches 10000, or earlier
                // for small denominators with looser error; a whole number such as 3.0 starts at
                // zero error, skips the loop and gives 3/1.
                while ((den < 10000) && (absoluteAccuracy > 1E-12)) {
                    // For 2.5, num is 2 and x is 0.5, so a = 2 and the next convergent is
                    // (2*2+1)/(1*2+0) = 5/2.
                    var a = (long) (1.0/x);
                    long nextNumerator = num*a + pnm1;
                    long nextDenominator = den*a + pnm2;
                    pnm1 = num;
                    pnm2 = den;
                    num = nextNumerator;
                    den = nextDenominator;
                    x = 1.0/x - a;
                    absoluteAccuracy = Math.Abs((double) num/den - Math.Abs(absoluteValueOfX));
                    if ((den < 10) && (absoluteAccuracy < 1E-05)) {
                        break;
                    }
                    if ((den < 100) && (absoluteAccuracy < 1E-08)) {
                        break;
                    }
                   
                }


                // Accepts the last convergent only within its denominator's band: error below
                // 1e-12 under 10000, below 1e-7 under 100, or below 1e-5 under 10.
                var absoluteAccuracyGoalMet = false;
                if (absoluteAccuracy < 1E-12 && den < 10000) {
                    absoluteAccuracyGoalMet = true;
                }
                else if (absoluteAccuracy < 1E-07 && den < 100) {
                    absoluteAccuracyGoalMet = true;
                }
                else if (absoluteAccuracy < 1E-05 && den < 10) {
                    absoluteAccuracyGoalMet = true;
                }
                if (absoluteAccuracyGoalMet) {
                    result = new LongFraction(sign*num, den);
                }
                else {
                    result = null;
                }
            }
            return result;
        }

        public LongFraction(long numerator, long denominator)
        {
            Numerator = numerator;
            Denominator = denominator;
        }

        public void CopyFrom(LongFraction f) {
            Numerator = f.Numerator;
            Denominator = f.Denominator;
        }

        public LongFraction(LongFraction f) {
            CopyFrom(f);
        }

        IFraction<long> IFraction<long>.Simplify()
        {
            return Simplify();
        }

        /// <summary>
        /// With a gcd of 2, 6/8 becomes 3/4; a zero denominator is copied instead of divided.
        /// </summary>
        public LongFraction Simplify() {
            var origN = Numerator;
            var origD = Denominator;
            if (origD == 0) {
                return new LongFraction(this);
            }
            var gcd = LongAdditions.GCD(origN, origD);
            var simplifiedN = origN/gcd;
            var simplifiedD = origD/gcd;
            return new LongFraction(simplifiedN, simplifiedD);
        }

        public LongFraction Times(LongFraction otherFraction)
        {
            var nProduct = Numerator * otherFraction.Numerator;
            var dProduct = Denominator*otherFraction.Denominator;
            var product = new LongFraction(nProduct, dProduct);
            return product.Simplify();
        }

        /// <summary>
        /// The cast makes this floating-point division, so a zero denominator gives an infinity or
        /// NaN rather than an exception.
        /// </summary>
        public double ToDouble() {
            return (double) Numerator/Denominator;
        }

        public override string ToString()
        {
            return Denominator == 1 ? Numerator.ToString() : Numerator + @"/" + Denominator;
        }

        public string ToFractionDisplayString()
        {
            return ToString();
        }

        /// <summary>
        /// Shows the fraction as a multiple of coefficient, dropping a numerator of 1 and writing
        /// -1 as "-": -1/2 with "x" gives "-x/2", and 3/1 gives "3x".
        /// </summary>
        public string ToString(string coefficient)
        {
            var N = Numerator;
            var d = Denominator;
            if (N == 0 && d != 0)
            {
                return "0";
            }

            var result = (N == -1 ? "-" : N == 1 ? "" : N.ToString()) + coefficient;
            if (d != 1)
            {
                result += @"/" + d;
            }

            return result;
        }

        /// <summary>
        /// Truncates toward zero by dividing the magnitude, so -7/2 gives -3.
        /// </summary>
        public long GetWhole() {
            var origN = Numerator;
            var sign = Math.Sign(origN);
            var absoluteN = Math.Abs(origN);
            var d = Denominator;
            return sign*(absoluteN/d);
        }

        /// <summary>
        /// For -7/2 the remainder of 7 by 2 is 1 and the whole part is -3, so "3" and "1/2", 4
        /// characters together, are joined by a space and wrapped as "-(3 1/2)". From 6 characters
        /// up a "+" joins them, as in "123+4/10", and a zero whole part leaves the fraction alone.
        /// </summary>
        public string ToMixedNumberDisplayString()
        {
            var origN = Numerator;
            var d = Denominator;
            string result;
            if (d == 1 || origN == 0) {
                result = origN.ToString();
            }
            else {
                int sign = Math.Sign(Numerator);
                var restN = (origN * sign) % d;

                var wholeN = GetWhole();
                string intDisp = wholeN == 0 ? "" : Math.Abs(wholeN).ToString();
                var fraction = new LongFraction(restN,d);
                string fractionDisp = fraction.ToFractionDisplayString();
                var intLength = intDisp.Length;
                var fractionDisplayLength = fractionDisp.Length;

                var separater = (intLength == 0 || fractionDisplayLength == 0) ? "" : (intLength+fractionDisplayLength < 6)? " " : "+";

                result = intDisp + separater+ fractionDisp;
                if (sign == -1) {
                    result = "-(" + result + ")";
                }
            }
            return result;
        }

        /// <summary>
        /// Cross-multiplies, so 1/2 equals 2/4 without simplifying; any zero denominator gives
        /// false.
        /// </summary>
        public bool MathEquals(LongFraction otherFraction) {
            var result = false;
            if ((Denominator != 0) &&
                (otherFraction.Denominator != 0) &&
                (Numerator*otherFraction.Denominator == otherFraction.Numerator*Denominator))
            {
                result = true;
            }
            return result;
        }

        public static LongFraction NaN {
            get {
                var result = new LongFraction(0L, 0L);
                return result;
            }
        }
    }
}
