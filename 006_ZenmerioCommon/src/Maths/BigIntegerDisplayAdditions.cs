using System.Globalization;
using System.Numerics;
using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Common.Maths
{
    public static partial class BigIntegerAdditions
    {
        /// <summary>
        /// All digits while they are no more than the options allow, with commas if asked;
        /// otherwise the value as a double is displayed.
        /// </summary>
        public static string DisplayString(this BigInteger n, DecimalDisplayOptions options)
        {
            var digits = BigInteger.Abs(n).ToString(CultureInfo.InvariantCulture).Length;
            if (digits <= options.MaxDigitsForExact)
            {
                return options.Commas ? n.ToString("N0", CultureInfo.InvariantCulture) : n.ToString(CultureInfo.InvariantCulture);
            }
            return ((double)n).DisplayString(options);
        }
    }
}
