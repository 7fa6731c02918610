using System;
using System.Globalization;
using System.Numerics;

namespace Zenmerio.Common.Maths
{
    public static partial class BigIntegerAdditions
    {
        /// <summary>
        /// Integers past the double range: results beyond them are shown as infinities.
        /// </summary>
        public static BigInteger TooBig { get; } = new BigInteger(double.MaxValue);
        public static BigInteger TooNegative { get; } = -TooBig;

        /// <summary>
        /// Integers of more than ten thousand digits, whose text takes a while to make.
        /// </summary>
        public static BigInteger WillTakeAWhileToGetString { get; } = BigInteger.Pow(10, 10000);
        public static BigInteger NegativeWillTakeAWhileToGetString { get; } = -WillTakeAWhileToGetString;

        public static bool IsTooBigOrTooNegative(this BigInteger n)
        {
            return n > TooBig || n < TooNegative;
        }

        public static double ToDouble(this BigInteger n)
        {
            return (double)n;
        }

        /// <summary>
        /// The int the integer is, when it fits.
        /// </summary>
        public static bool TryToInteger(this BigInteger n, out int result)
        {
            if (n >= int.MinValue && n <= int.MaxValue)
            {
                result = (int)n;
                return true;
            }
            result = 0;
            return false;
        }

        /// <summary>
        /// x to a power of 0 or more; x^0 is 1.
        /// </summary>
        public static BigInteger PowerNonNegativeExponent(this BigInteger x, long exponent)
        {
            return BigInteger.Pow(x, checked((int)exponent));
        }

        /// <summary>
        /// The floor of the square root of n >= 0, with n - root² as the remainder (49 gives 7 and 0).
        /// </summary>
        public static BigInteger BigSqrt(this BigInteger n, out BigInteger remainder)
        {
            var root = NRootFloor(n, 2);
            remainder = n - root * root;
            return root;
        }

        /// <summary>
        /// The whole degree-th root when there is one (the 3rd root of -27 is -3); null otherwise.
        /// </summary>
        public static BigInteger? NRootExact(this BigInteger n, BigInteger degree)
        {
            if (degree <= 0 || degree > int.MaxValue)
            {
                return null;
            }
            var d = (int)degree;
            if (n < 0 && d % 2 == 0)
            {
                return null;
            }
            var root = NRootFloor(BigInteger.Abs(n), d);
            if (BigInteger.Pow(root, d) != BigInteger.Abs(n))
            {
                return null;
            }
            return n < 0 ? -root : root;
        }

        /// <summary>
        /// Whether n is a whole power of the base b > 1, e.g. 1000 is 10^3.
        /// </summary>
        public static bool IsPowerOfPositive(this BigInteger n, BigInteger b, out int power)
        {
            power = 0;
            if (b <= 1 || n < 1)
            {
                return false;
            }
            var value = n;
            while (value % b == 0)
            {
                value /= b;
                power++;
            }
            return value == 1;
        }

        private static BigInteger NRootFloor(BigInteger n, int degree)
        {
            if (n < 2)
            {
                return n;
            }
            // Newton's steps from above, starting at a power of two past the root.
            var bits = (int)Math.Ceiling(BigInteger.Log(n, 2) / degree) + 1;
            var x = BigInteger.One << bits;
            while (true)
            {
                var next = ((degree - 1) * x + n / BigInteger.Pow(x, degree - 1)) / degree;
                if (next >= x)
                {
                    return x;
                }
                x = next;
            }
        }

        /// <summary>
        /// Shows a coefficient joined to its factor, e.g. 5 with "x" and a plus sign gives "+5x".
        /// Zero gives "" unless showZero is set.
        /// </summary>
        public static string TermDisplayString(this BigInteger This,
            string factorString, bool showPlusSign = false, bool showZero = false)
        {
            string toReturn;
            if (This.Equals(BigInteger.Zero))
            {
                if (showZero)
                {
                    if (showPlusSign)
                    {
                        toReturn = "+0";
                    }
                    else
                    {
                        toReturn = "0";
                    }
                }
                else
                {
                    toReturn = string.Empty;
                }
            }
            else if (This < 0)
            {
                var thisNegative = This*(-1);
                // The recursive call drops showPlusSign, so a negative term never gets both signs,
                // e.g. -1 with "x" gives "-x".
                var thisNonnegativeString = TermDisplayString(thisNegative, factorString);
                toReturn = "-" + thisNonnegativeString;
            }
            else
            {
                string thisString;
                if (This.Equals(BigInteger.One))
                {
                    // A coefficient of one prints only the factor, or "1" when the factor is
                    // blank.
                    if (factorString.Trim() == string.Empty)
                    {
                        thisString = "1";
                    }
                    else
                    {
                        thisString = factorString;
                    }
                }
                else
                {
                    thisString = This + factorString;
                }
                var stringPlus = showPlusSign ? "+" : string.Empty;
                toReturn = stringPlus + thisString;
            }

            return toReturn;
        }
    }
}
