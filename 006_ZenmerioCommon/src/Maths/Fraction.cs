/*
 * Stores a fraction as two mutable 64-bit integers: FromDouble builds one from a double by
 * continued-fraction expansion, Simplified and Times return new reduced fractions, and the string
 * methods format it. Only Simplified, and Times through it, divide out common factors, so the
 * other methods treat 2/4 as 2/4. Fractions share no state; only CopyFrom and the property setters
 * change an existing instance.
 */
using System;

namespace Zenmerio.Common.Maths
{
    public class Fraction
    {
        public Fraction(long numerator, long denominator)
        {
            this.Numerator = numerator;
            this.Denominator = denominator;
        }

        public Fraction(Fraction f)
        {
            this.CopyFrom(f);
        }

        public Int64 Numerator { get; set; }
        public Int64 Denominator { get; set; }

        /// <summary>
        /// Returns the first continued-fraction convergent of |x| that is close enough for its
        /// denominator size, with x's sign put on the numerator, or null if none is. For 0.75 the
        /// convergents are 0/1, 1/1, then 3/4 with zero error. For pi, 22/7 and 355/113 fall short
        /// and the next, 103993/33102, passes 10000, so the result is null.
        /// </summary>
        public static Fraction FromDouble(double x)
        {
            double xOriginal = x;

            // epsilon can be anything but zero
            const double epsilon = 1.0E-12;

            // Values larger than 1e8 in size, zero, and values that fail IsFinite give null at
            // once.
            if ((Math.Abs(x) > 100000000.0) || (x == 0) || !x.IsFinite())
                return null;

            long sign = Math.Sign(x);
            x *= sign;

            // i is the integer part and x the remainder in [0, 1); i/1 and 1/0 seed the convergent
            // recurrence.
            long i = (long) x;
            x -= i;

            long A1 = 1, B1 = 0;
            long A = i, B = 1;

            double error = Math.Abs((double) A / (double) B - Math.Abs(xOriginal));

            // Each pass takes the next partial quotient j and forms A = j*A + A1, B = j*B + B1; an
            // exact integer starts with zero error and skips the loop.
            while (B < 10000 && error > epsilon)
            {
                long j = (long) (1 / x);

                long A2 = j*A + A1;
                long B2 = j*B + B1;

                A1 = A;
                B1 = B;
                A = A2;
                B = B2;

                x = 1 / x - j;

                error = Math.Abs((double) A/(double) B - Math.Abs(xOriginal));

                // Small denominators stop early at looser errors: below 1e-5 when B < 10, below
                // 1e-8 when B < 100.
                if (B < 10 && error < 0.00001)
                    break;

                if (B < 100 && error < 0.00000001)
                    break;
            }

            // A result is kept only with error below 1e-12 and B under 10000, below 1e-7 and B
            // under 100, or below 1e-5 and B under 10.
            bool validApproximation = false;
            if (error < epsilon && B < 10000)
                validApproximation = true;
            else if (error < 0.0000001 && B < 100)
                validApproximation = true;
            else if (error < 0.00001 && B < 10)
                validApproximation = true;

            var toReturn = validApproximation ? new Fraction(sign * A, B) : null;
            return toReturn;
        }

        public void CopyFrom(Fraction f)
        {
            Numerator = f.Numerator;
            Denominator = f.Denominator;
        }

        /// <summary>
        /// Divides both parts by what GCD returns for them; a zero denominator gets back an
        /// unchanged copy.
        /// </summary>
        public Fraction Simplified
        {
            get
            {
                var numerator = Numerator;
                var denominator = Denominator;
                if (denominator == 0)
                {
                    return new Fraction(this);
                }
                var gcd = numerator.GCD(denominator);
                var numeratorSimplified = numerator/gcd;
                var denominatorSimplified = denominator/gcd;
                var toReturn = new Fraction(numeratorSimplified, denominatorSimplified);
                return toReturn;
            }
        }

        /// <summary>
        /// Multiplies straight across, so 2/3 times 3/4 is 6/12 before Simplified reduces it.
        /// </summary>
        public Fraction Times(Fraction otherFraction)
        {
            var numerator = Numerator*otherFraction.Numerator;
            var denominator = Denominator*otherFraction.Denominator;
            var f2 = new Fraction(numerator, denominator);
            var f3 = f2.Simplified;
            return f3;
        }

        public double ToDouble()
        {
            return ((double) Numerator)/Denominator;
        }

        public override string ToString()
        {
            if (Denominator == 1)
            {
                return Numerator.ToString();
            }

            return Numerator + "/" + Denominator;
        }

        public string ToFractionDisplayString()
        {
            var fraction = this.ToString();
            return fraction;
        }

        /// <summary>
        /// Formats the fraction as a coefficient: a numerator of 1 or -1 drops the digit, so 1/2
        /// with x gives x/2 and -1/1 gives -x; zero over a nonzero denominator gives 0.
        /// </summary>
        public string ToString(string coefficient)
        {
            var numerator = this.Numerator;
            var denominator = this.Denominator;

            if ((numerator == 0) && (denominator != 0))
            {
                return "0";
            }

            string numeratorString;
            switch (numerator)
            {
                case -1:
                    numeratorString = "-";
                    break;
                case +1:
                    numeratorString = string.Empty;
                    break;
                default:
                    numeratorString = numerator.ToString();
                    break;
            }
            var toReturn = numeratorString + coefficient;
            if (denominator != 1)
            {
                toReturn += "/" + denominator;
            }

            return toReturn;
        }

        /// <summary>
        /// Divides the numerator's magnitude, then restores the sign, so the result is truncated
        /// toward zero: -7/2 gives -3.
        /// </summary>
        public long GetWhole()
        {
            var number = Numerator;
            var sign = Math.Sign(number);
            var numberPositive = Math.Abs(number);
            var denominator = Denominator;
            var whole = sign*(numberPositive/denominator);
            return whole;
        }

        /// <summary>
        /// For -7/2: 7 % 2 = 1 and the whole part is -3, so the result is -(3 1/2); 7/2 gives 3 1/2
        /// and 1/2 gives 1/2.
        /// </summary>
        public string ToMixedNumberDisplayString()
        {
            string toReturn;
            var numerator = Numerator;
            var denominator = Denominator;
            if ((denominator == 1) || (numerator == 0))
            {
                toReturn = numerator.ToString();
            }
            else
            {
                var numeratorSign = Math.Sign(Numerator);
                var numeratorNonnegative = numerator*numeratorSign;
                var numeratorReduced = numeratorNonnegative%denominator;
                var whole = GetWhole();
                string wholeString;
                if (whole == 0)
                {
                    wholeString = string.Empty;
                }
                else
                {
                    var wholePositive = Math.Abs(whole);
                    wholeString = wholePositive.ToString() + " ";
                }

                var fractionOnly = new Fraction(numeratorReduced, denominator);
                var fractionString = fractionOnly.ToFractionDisplayString();
                if (numeratorSign == 1)
                {
                    toReturn = wholeString + fractionString;
                }
                else
                {
                    toReturn = "-(" + wholeString + fractionString + ")";
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Cross-multiplies, so 1/2 equals 2/4 because 1*4 == 2*2; a zero denominator on either
        /// side gives false.
        /// </summary>
        public bool MathEquals(Fraction otherFraction)
        {
            var toReturn = false;
            if ((Denominator != 0) && (otherFraction.Denominator != 0) &&
                (Numerator*otherFraction.Denominator == otherFraction.Numerator*Denominator))
            {
                toReturn = true;
            }
            return toReturn;
        }
    }
}
