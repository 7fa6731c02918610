using System;
using System.Globalization;
using System.Linq;

namespace Zenmerio.Common
{
	public static class FloatAdditions
	{
		/// <summary>
		/// Rounds to the nearest whole number, halves away from zero: 2.5 gives 3, -2.5 gives -3.
		/// </summary>
		public static float RoundToFloat(this float value)
		{
			return (float)Math.Round(value, MidpointRounding.AwayFromZero);
		}

		public static float RoundDownToFloat(this float value)
		{
			return (float)Math.Floor(value);
		}

		public static int RoundToInt(this float value)
		{
			return (int)Math.Round(value, MidpointRounding.AwayFromZero);
		}

		public static int RoundUpToInt(this float value)
		{
			return (int)Math.Ceiling(value);
		}

		/// <summary>
		/// Returns round(value * multiplyBy). With minimumOf1, a positive product that rounds to
		/// 0 gives 1 instead, so a small positive length never vanishes.
		/// </summary>
		public static float MultiplyAndRound(this float value, float multiplyBy, bool minimumOf1 = false)
		{
			var product = value * multiplyBy;
			var result = product.RoundToFloat();
			if (minimumOf1 && result == 0 && product > 0)
			{
				result = 1;
			}
			return result;
		}

		/// <summary>
		/// Like MultiplyAndRound but rounding down: 7 times 0.5 gives 3.
		/// </summary>
		public static float MultiplyAndRoundDown(this float value, float multiplyBy, bool minimumOf1 = false)
		{
			var product = value * multiplyBy;
			var result = product.RoundDownToFloat();
			if (minimumOf1 && result == 0 && product > 0)
			{
				result = 1;
			}
			return result;
		}

		public static bool IsNaN(this float value)
		{
			return float.IsNaN(value);
		}

		/// <summary>
		/// nanValue in place of NaN; any other value as it is.
		/// </summary>
		public static float ResolveNaN(this float value, float nanValue)
		{
			return float.IsNaN(value) ? nanValue : value;
		}

		/// <summary>
		/// 0 for NaN, the largest float of the same sign for an infinity, else the value.
		/// </summary>
		public static float ToFinite(this float value)
		{
			if (float.IsNaN(value))
			{
				return 0;
			}
			if (float.IsInfinity(value))
			{
				return value > 0 ? float.MaxValue : float.MinValue;
			}
			return value;
		}

		public static bool IsFinite(this float value)
		{
			return !float.IsNaN(value) && !float.IsInfinity(value);
		}

		public static bool AllFinite(params float[] values)
		{
			return values.All(v => v.IsFinite());
		}

		/// <summary>
		/// value, raised to minimum or lowered to maximum when outside them.
		/// </summary>
		public static float RestrictToRange(this float value, float minimum, float maximum)
		{
			return Math.Min(Math.Max(value, minimum), maximum);
		}

		/// <summary>
		/// value, raised to minimum or lowered to maximum when outside them; complain stops at a
		/// breakpoint when it was outside.
		/// </summary>
		public static int RestrictToRange(this int value, int minimum, int maximum, bool complain = false)
		{
			var result = Math.Min(Math.Max(value, minimum), maximum);
			if (complain && result != value)
			{
				Debugging.CommonDebug.BreakPoint("Out of range");
			}
			return result;
		}

		/// <summary>
		/// A valid index of the list: value held to 0..Count-1.
		/// </summary>
		public static int RestrictToRange<T>(this int value, System.Collections.Generic.IList<T> list, bool complain = false)
		{
			return value.RestrictToRange(0, list.Count - 1, complain);
		}

		/// <summary>
		/// The count and the word: "1 day", "3 days"; plural defaults to singular + "s"; without
		/// includeCount just the word.
		/// </summary>
		public static string SingularOrPluralString(this int count, string singular, string plural = null, bool includeCount = true)
		{
			var word = count == 1 ? singular : (plural ?? singular + "s");
			return includeCount ? count + " " + word : word;
		}

		public static float Max(params float[] values)
		{
			return values.Max();
		}

		public static float Min(params float[] values)
		{
			return values.Min();
		}

		/// <summary>
		/// x raised to a whole power by repeated multiplication; a negative power gives the
		/// reciprocal, e.g. 2 to the -2 gives 0.25.
		/// </summary>
		public static float IntegerPower(float x, int power)
		{
			float result = 1;
			for (int i = 0; i < Math.Abs(power); i++)
			{
				result *= x;
			}
			return power < 0 ? 1 / result : result;
		}

		/// <summary>
		/// Parses invariant-culture text; text that is no number gives NaN.
		/// </summary>
		public static float TryParse(string text)
		{
			float result;
			if (!float.TryParse(text?.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
			{
				result = float.NaN;
			}
			return result;
		}
	}
}
