using System;
using System.Globalization;

namespace Zenmerio.Common
{
	public static class LongAdditions
	{
		/// <summary>
		/// The greatest common divisor, never negative; GCD(0, 0) is 0.
		/// </summary>
		public static long GCD(this long a, long b)
		{
			a = Math.Abs(a);
			b = Math.Abs(b);
			while (b != 0)
			{
				var remainder = a % b;
				a = b;
				b = remainder;
			}
			return a;
		}

		/// <summary>
		/// The value as an int, held to int.MinValue..int.MaxValue.
		/// </summary>
		public static int ToInt(this long value)
		{
			return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, value));
		}

		/// <summary>
		/// The whole number the text holds, or null.
		/// </summary>
		public static long? TryParseQ(string text)
		{
			long result;
			return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : (long?)null;
		}
	}
}
