using System;

namespace Zenmerio.Common
{
	public static class DateTimeAdditions
	{
		/// <summary>
		/// Milliseconds from time until now, negative for a time still to come; a UTC time is
		/// compared with the UTC clock.
		/// </summary>
		public static double RawMillisecondsBeforeNow(this DateTime time)
		{
			var now = time.Kind == DateTimeKind.Utc ? DateTime.UtcNow : DateTime.Now;
			return (now - time).TotalMilliseconds;
		}

		/// <summary>
		/// RawMillisecondsBeforeNow as an int, held to int.MinValue..int.MaxValue, so a time never
		/// set (DateTime.MinValue) reads as long ago.
		/// </summary>
		public static int MillisecondsBeforeNow(this DateTime time)
		{
			var ms = time.RawMillisecondsBeforeNow();
			return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, ms));
		}

		/// <summary>
		/// Whole minutes from time until now (cut toward zero), held to the int range like
		/// MillisecondsBeforeNow.
		/// </summary>
		public static int MinutesBeforeNow(this DateTime time)
		{
			var minutes = time.RawMillisecondsBeforeNow() / 60000;
			return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, minutes));
		}
	}
}
