using System;
using Android.OS;

namespace Zenmerio.Calculator.Droid
{
	/// <summary>
	/// Runs an action later on the main thread.
	/// </summary>
	public static class At
	{
		/// <summary>
		/// Posts the action to the main looper, to run once the delay has passed.
		/// </summary>
		public static void Do(Action action, TimeSpan delay)
		{
			var handler = new Handler(Looper.MainLooper);
			handler.PostDelayed(action, (long)delay.TotalMilliseconds);
		}
	}
}
