using System.Diagnostics;
using System.Threading;

using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common
{
#pragma warning disable 1591
	public static class CalculatorThreadInfo
    {

		/// <summary>The assert error message when the current thread is not the main thread.</summary>
		public const string NotMainThreadError = "Not main Thread!";

		/// <summary>The assert error message when the current thread is the main thread when it shouldn't be.</summary>
		public const string MainThreadError = "Main Thread. Should not be.";

		/// <summary>
		/// Delegates to WJOperatingSystem.Current, so the answer is whatever the platform reports
		/// for the calling thread.
		/// </summary>
		public static bool IsMainThread()
		{
			var result = WJOperatingSystem.Current.IsMainThread();
			return result;
		}

		/// <summary>
		/// Conditional("DEBUG") removes the calls, argument evaluation included, from other builds.
		/// Nothing here may have side effects that release code relies on.
		/// </summary>
		[Conditional("DEBUG")]
		public static void AssertMainThread()
		{
			if (!IsMainThread())
			{
				CommonDebug.BreakPoint(NotMainThreadError, new CommonDebugException(NotMainThreadError));
			}
		}

		/// <summary>
		/// The counterpart to AssertMainThread, for work that must stay off the main thread. It is
		/// likewise gone outside DEBUG.
		/// </summary>
		[Conditional("DEBUG")]
		public static void AssertNotMainThread()
		{
			if (IsMainThread())
			{
				CommonDebug.BreakPoint(MainThreadError, new CommonDebugException(MainThreadError));
			}
		}

		/// <summary>
		/// Returns whether the current thread is the main thread, so that the check can be combined
		/// with other conditions.  THIS EXPRESSION IGNORES THE CONDITIONAL!
		/// </summary>
		/// <returns>True if the current thread is the main thread.</returns>
		public static bool ReturningAssertMainThread()
		{
			var result = CalculatorThreadInfo.IsMainThread();
			return result;
		}
	}
#pragma warning restore 1591
}
