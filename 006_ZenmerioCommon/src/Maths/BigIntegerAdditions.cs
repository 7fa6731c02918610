using System;
using System.Numerics;

namespace Zenmerio.Common.Maths
{
    public static class BigIntegerAdditions
    {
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
