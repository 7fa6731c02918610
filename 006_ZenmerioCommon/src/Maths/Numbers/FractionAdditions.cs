/*
 * Extension methods for Fraction<T> over integer-like rings: comparison with a whole value,
 * rescaling to a chosen denominator, integer powers, absolute value, rounding to whole values,
 * remainder, a sign test and a mixed-number string. They work on the numerator and denominator
 * directly through IIntegerLikeRing operations. Several of them handle a negative denominator by
 * checking its sign rather than assuming the fraction is normalised.
 */
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Common.Maths.Numbers;

namespace Zenmerio.Common.Maths.Numbers
{
    /// <summary>
    /// Things like this{ integer.roundDown(frac-1/2) } are annoying.
    /// we want this{ frac.wholeRoundDown } which is faster anyway
    /// </summary>
    public static class FractionAdditions
    {
        #region Comparing

        /// <summary>
        /// Compares n/d with t by comparing n against d*t, which avoids division, and flips the
        /// result when d is negative. Example: 3/-2 against 1 gives n=3 and d*t=-2, so Compare
        /// gives 1, which is flipped to -1 because -1.5 &lt; 1. A zero denominator returns -2,
        /// which callers must check for separately.
        /// </summary>
        public static int CompareTo<T>(this Fraction<T> f, T t)
                where T : IIntegerLikeRing<T>
        {
            T denominator = f.Denominator;
            if (denominator.IsZero())
            {
                return -2;
            }

            T lhs = f.Numerator;
            T rhs = denominator.Times(t);
            int result = lhs.Compare(rhs);
            return denominator.IsNegative() ? -result : result;
        }
        
        #endregion

        /// <summary>
        /// If denominator is not a factor of Result.Denominator, this will cut off that portion of fraction's precision.  This "cut off by casting" behavior is unlike any other operations.
        /// </summary>
        /// <param name="fraction"></param>
        /// <param name="denominator"></param>
        /// <returns></returns>
        public static T NumeratorForDenominator<T>(this Fraction<T> fraction, T denominator)
                where T : IIntegerLikeRing<T>
        {
            // Computes numerator*denominator/fraction.Denominator, with the quotient rounded
            // toward zero. Example: 2/3 at denominator 6 gives 12/3 = 4, but at denominator 4 it
            // gives 8/3, which truncates to 2.
            T equivalentFraction = fraction.Numerator.Times(denominator);
            return equivalentFraction.DivideRoundTowardsZero(fraction.Denominator);
        }

        /// <summary>
        /// Uses exponentiation by squaring, so each recursion halves the exponent and the cost is
        /// about log2(exponent) multiplications. Example: exponent 5 recurses through 2, 1 and 0.
        /// Then 1 is odd, giving one*one*x = x; 2 is even, giving x*x; and 5 is odd, giving
        /// x^2*x^2*x.
        /// </summary>
        public static Fraction<T> IntegerPower<T>(this Fraction<T> x, int exponent)
                where T : IIntegerLikeRing<T>
        {
            Fraction<T> result;
            //If power is zero, return 1
            if (exponent < 0)
            {
                // A negative power inverts the positive power, so x^-3 is computed as 1/(x^3).
                int positiveExponent = -exponent;
                result = IntegerPower(x, positiveExponent).GetInverse();
            }
            else if (exponent == 0)
            {
                result = x.GetOne();
            }
            //Recusive Function, returns a^2 if exponenet == 2
            else
            {
                int halfExponent = exponent / 2;
                Fraction<T> halfPower = IntegerPower(x, halfExponent);
                //Last part, multiplies: 
                //a * a if exponent is even
                if (exponent % 2 == 0)
                {
                    result = halfPower * halfPower;
                }
                //a * a * x if exponent is odd
                else
                {
                    result = halfPower * halfPower * x;
                }
            }

            return result;
        }

        public static Fraction<T> AbsoluteValue<T>(this Fraction<T> fraction)
            where T : IIntegerLikeRing<T>
        {
            T numerator = fraction.Numerator;
            T denominator = fraction.Denominator;
            Fraction<T> returnMe;

            // A fraction whose parts are both positive is returned unchanged. Otherwise both parts
            // are made nonnegative, so -3/-4 and 3/-4 both become 3/4, and 0/5 is rebuilt as a new
            // 0/5.
            if (!numerator.IsPositive() || !denominator.IsPositive())
            {
                T positiveA = numerator.AbsoluteValue();
                T positiveB = denominator.AbsoluteValue();
                returnMe = new Fraction<T>(positiveA, positiveB);
            }
            else
            {
                returnMe = fraction;
            }

            return returnMe;
        }



        /// <summary>
        /// Follows the same rule as CompareTo above: n is compared with d*t, the sign flips when d
        /// is negative, and a zero d yields -2.
        /// </summary>
        public static int Compare<T>(this Fraction<T> fraction, T t)
            where T : IIntegerLikeRing<T>
        {
            T numerator = fraction.Numerator;
            T denominator = fraction.Denominator;


            if (denominator.IsZero())
            {
                return -2;
            }

            T rhs = denominator.Times(t);
            int result = numerator.Compare(rhs);
            return denominator.IsNegative() ? -result : result;
        }

        /// <summary>
        /// Uses the numerator only as a source of the ring's one and two; its value is ignored.
        /// </summary>
        public static Fraction<T> GetOneHalf<T>(this Fraction<T> fraction)
                where T : IIntegerLikeRing<T>
        {
            T numerator = fraction.Numerator;
            T one = numerator.GetOne();
            T two = numerator.GetTwo();
            return new Fraction<T>(one, two);
        }

        /// <summary>
        /// Builds 0/1 in the same ring, using the numerator only to reach that ring's zero and one.
        /// </summary>
        public static Fraction<T> GetZero<T>(this Fraction<T> fraction)
                where T : IIntegerLikeRing<T>
        {
            T numeratorAsInt = fraction.Numerator;
            return new Fraction<T>(numeratorAsInt.GetZero(), numeratorAsInt.GetOne());
        }

        public static T WholeRoundTowardsZero<T>(this Fraction<T> fraction)
                where T : IIntegerLikeRing<T>
        {
            T numerator = fraction.Numerator;
            T denominator = fraction.Denominator;

            return numerator.DivideRoundTowardsZero(denominator);
        }

        public static T WholeRoundDown<T>(this Fraction<T> fraction)
                where T : IIntegerLikeRing<T>
        {
            return fraction.Numerator.DivideRoundDown(fraction.Denominator);
        }

        public static T WholeRoundUp<T>(this Fraction<T> fraction)
                where T : IIntegerLikeRing<T>
        {
            return fraction.Numerator.DivideRoundUp(fraction.Denominator);
        }

        /// <summary>
        /// Adds one half and then rounds down, so exact halves round up. For example, 5/2 becomes 3
        /// and -5/2 becomes -2.
        /// </summary>
        public static T WholeRoundClosest<T>(this Fraction<T> fraction)
                where T : IIntegerLikeRing<T>
        {
            return fraction.Plus(fraction.GetOneHalf()).WholeRoundDown();
        }

        public static T GetRemainder<T>(this Fraction<T> fraction)
                where T : IIntegerLikeRing<T>
        {
            T denominator = fraction.Denominator;
            // A zero denominator returns that zero instead of reaching Mod.
            if (denominator.IsZero())
            {
                return denominator;
            }
            return fraction.Numerator.Mod(fraction.Denominator, false);
        }

        /// <summary>
        /// Splits the fraction into a whole part and a proper fraction built from magnitudes, then
        /// joins them and wraps negatives as -(...). A denominator of one returns the plain
        /// numerator before the zero check runs. The sign comes from the numerator only.
        /// </summary>
        public static string ToMixedNumberDisplayString<T>(this Fraction<T> fraction)
           where T : IIntegerLikeRing<T>
        {
            T numerator = fraction.Numerator;
            T denominator = fraction.Denominator;

            if (denominator.IsOne())
            {
                return numerator.ToString();
            }

            if (denominator.IsZero())
            {
                return "undefined";
            }

            int numeratorSign = fraction.Numerator.GetSign();
            //Always display only positive because we're going to display the opposite sign anyway.
            T absUnsigned = fraction.Numerator.AbsoluteValue();
            T unsigned2 = absUnsigned.Mod(denominator, false);

            T whole = fraction.GetWholeRoundTowardsZero();
            string wholeString = (whole.IsZero()) ? "" : whole.AbsoluteValue().GetDisplayString();

            Fraction<T> fractionPart = new Fraction<T>(unsigned2, denominator);
            string fractionString = "";
            if (!absUnsigned.IsZero())
            {
                fractionString = fractionPart.GetDisplayString();
            }

            int wholeLength = wholeString.Length;
            int fractionLength = fractionString.Length;
            // No separator is used when either part is empty. A one-digit whole with a
            // three-character fraction (4 characters in total) gets a space, while 6 or more
            // characters are joined with '+'.
            string space = (wholeLength == 0 || fractionLength == 0) ? "" : (wholeLength + fractionLength) < 6 ? " " : "+";
            string res = wholeString + space + fractionString;
            if (numeratorSign == -1)
            {
                res = "-(" + res + ")";
            }

            return res;
        }

        /// <summary>
        /// True only when both parts are nonzero with the same sign. So 3/4 and -3/-4 are positive,
        /// while 0/4 and 3/-4 are not.
        /// </summary>
        public static bool IsPositive<T>(this Fraction<T> fraction)
                where T : IIntegerLikeRing<T>
        {
            bool returnMe = false;
            T numerator = fraction.Numerator;

            if (numerator.IsPositive())
            {
                returnMe = fraction.Denominator.IsPositive();
            }
            else if (numerator.IsNegative())
            {
                returnMe = fraction.Denominator.IsNegative();
            }

            return returnMe;

        }
    }

}
