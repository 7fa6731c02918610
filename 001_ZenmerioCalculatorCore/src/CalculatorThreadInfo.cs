/*
 * Reports whether code runs on the main thread by calling a getter the host must assign first;
 * with no getter assigned, IsMainThread throws NotImplementedException.
 */
using System;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core
{
	public static class CalculatorThreadInfo
	{
		public static Func<bool> MainThreadGetter { get; set; }

		public static bool IsMainThread()
		{
			var mtGetter = MainThreadGetter;
			if (mtGetter == null) {
				throw new NotImplementedException();
			}else{
				var result = mtGetter();
				return result;
			}
		}

		/// <summary>
		/// Conditional on DEBUG, so calls to this method and its thread check are removed from
		/// other builds.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		public static void AssertMainThread()
		{
			var onmt = IsMainThread();
			if (!onmt) {
				CommonDebug.BreakPoint("not main thread!", new CommonDebugException("Not main thread!"));
			}
		}
	}
}
