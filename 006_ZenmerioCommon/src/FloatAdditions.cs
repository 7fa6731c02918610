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
