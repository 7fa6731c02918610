using System;

namespace Zenmerio.Common
{
	public static class DateTimeAdditions
	{
		/// <summary>
		/// How long ago the time was, in milliseconds; negative for a time in the future.
		/// </summary>
		public static double RawMillisecondsBeforeNow(this DateTime time)
		{
			return DateTime.Now.Subtract(time).TotalMilliseconds;
		}

		/// <summary>
		/// RawMillisecondsBeforeNow as a whole number, held within the range of int, so a time
		/// never set (DateTime.MinValue) reads as long ago.
		/// </summary>
		public static int MillisecondsBeforeNow(this DateTime time)
		{
			return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, time.RawMillisecondsBeforeNow()));
		}
	}
}
