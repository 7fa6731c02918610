using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;

namespace Zenmerio.Common
{
    /// <summary>
    /// Number helpers for doubles: parsing and writing without loss, comparisons with a roundoff
    /// tolerance, rounding.
    /// </summary>
    public static class DoubleAdditions
    {
        /// <summary>
        /// Relative tolerance of the approximate comparisons; values near zero compare absolutely.
        /// </summary>
        private const double ApproximateTolerance = 1e-10;

        /// <summary>
        /// Reads invariant number text such as "-1.5" or "6.674E-11"; text that is no number gives
        /// NaN.
        /// </summary>
        public static double TryParse(this string text)
        {
            return TryParse(text, Maths.NumberParseHandling.Default);
        }

        /// <summary>
        /// As TryParse; a coefficient reads "" and "+" as 1 and "-" as -1, EmptyToZero reads "" as 0.
        /// </summary>
        public static double TryParse(this string text, Maths.NumberParseHandling handling)
        {
            var trimmed = (text ?? "").Trim();
            if (handling == Maths.NumberParseHandling.Coefficient)
            {
                if (trimmed == "" || trimmed == "+") return 1;
                if (trimmed == "-") return -1;
            }
            if (handling == Maths.NumberParseHandling.EmptyToZero && trimmed == "")
            {
                return 0;
            }
            if (trimmed == "∞") return double.PositiveInfinity;
            if (trimmed == "-∞") return double.NegativeInfinity;
            double value;
            if (double.TryParse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return double.NaN;
        }

        /// <summary>
        /// The round-trip text, which parses back to the same double.
        /// </summary>
        public static string ToStringLossless(this double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Invariant text; roundTrip writes it without loss.
        /// </summary>
        public static string ToString(this double value, bool roundTrip)
        {
            return roundTrip ? value.ToStringLossless() : value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Encodings ending in a letter ("NaN", "Infinity") need a space before a following name.
        /// </summary>
        public static int WantsSpaceAfterEncoding(this double value)
        {
            var encoding = value.ToStringLossless();
            return char.IsLetter(encoding[encoding.Length - 1]) ? 1 : 0;
        }

        public static bool IsFinite(this double value)
        {
            return double.IsFinite(value);
        }

        public static bool AnyNaN(params double[] values)
        {
            return values.Any(double.IsNaN);
        }

        /// <summary>
        /// x to a whole power by repeated squaring; a negative power gives the reciprocal.
        /// </summary>
        public static double IntegerPower(double x, BigInteger power)
        {
            var result = 1.0;
            var factor = x;
            var n = BigInteger.Abs(power);
            while (n > 0)
            {
                if (!n.IsEven) result *= factor;
                factor *= factor;
                n >>= 1;
            }
            return power < 0 ? 1 / result : result;
        }

        public static bool ApproximatelyEqual(this double x, double y)
        {
            if (x == y) return true;
            var scale = Math.Max(1.0, Math.Max(Math.Abs(x), Math.Abs(y)));
            return Math.Abs(x - y) <= ApproximateTolerance * scale;
        }

        public static bool LessThanOrApproximatelyEqual(double x, double y)
        {
            return x < y || x.ApproximatelyEqual(y);
        }

        public static bool LessThanAndNotApproximatelyEqual(double x, double y)
        {
            return x < y && !x.ApproximatelyEqual(y);
        }

        public static double Max(IEnumerable<double> values)
        {
            return values.Max();
        }

        public static double Min(IEnumerable<double> values)
        {
            return values.Min();
        }

        /// <summary>
        /// The power of the base just below |x|, e.g. 3 for 1234 and -2 for 0.05; zero gives 0.
        /// </summary>
        public static int OrderOfMagnitude(this double x, int numberBase = 10)
        {
            if (x == 0 || !double.IsFinite(x)) return 0;
            return (int)Math.Floor(Math.Log(Math.Abs(x), numberBase) + ApproximateTolerance);
        }

        /// <summary>
        /// The nearest whole number when x is within the tolerance of it; x otherwise.
        /// </summary>
        public static double RoundIfCloseToInteger(this double x, double tolerance)
        {
            var nearest = Math.Round(x);
            return Math.Abs(x - nearest) < tolerance ? nearest : x;
        }

        /// <summary>
        /// The int a whole number is; null for NaN, a fraction or a value out of the int range.
        /// </summary>
        public static int? ToInteger(this double x)
        {
            if (double.IsNaN(x) || x != Math.Floor(x) || x < int.MinValue || x > int.MaxValue)
            {
                return null;
            }
            return (int)x;
        }

        /// <summary>
        /// The remainder taken into [0, |y|), e.g. -1 mod 4 gives 3.
        /// </summary>
        public static double ModulusPositive(this double x, double y)
        {
            var remainder = x % y;
            return remainder < 0 ? remainder + Math.Abs(y) : remainder;
        }

        /// <summary>
        /// The int form of ModulusPositive: -90/90 = -1 taken mod 4 gives 3.
        /// </summary>
        public static int ModulusPositive(this int x, int y)
        {
            var remainder = x % y;
            return remainder < 0 ? remainder + Math.Abs(y) : remainder;
        }

        /// <summary>
        /// x / y rounded toward negative infinity, e.g. -1 / 3 gives -1 and 2 / 3 gives 0.
        /// </summary>
        public static int DivideRoundDown(this int x, int y)
        {
            var quotient = x / y;
            return (x % y != 0 && ((x < 0) != (y < 0))) ? quotient - 1 : quotient;
        }

        /// <summary>
        /// The next double above x, one unit in the last place away.
        /// </summary>
        public static double AddQuantum(this double x)
        {
            return Math.BitIncrement(x);
        }

        /// <summary>
        /// The next double below x.
        /// </summary>
        public static double MinusQuantum(this double x)
        {
            return Math.BitDecrement(x);
        }

        public static double RoundSmallToZero(this double x, double tolerance = 1e-12)
        {
            return Math.Abs(x) < tolerance ? 0 : x;
        }

        public static int RoundToInt(this double x)
        {
            return (int)Math.Round(x);
        }
    }
}
