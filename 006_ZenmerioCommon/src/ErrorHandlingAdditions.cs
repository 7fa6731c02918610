/*
 * Turns an ErrorHandling choice into an action: throw, log and break, or do nothing.
 */
using System;

using Zenmerio.Common.Debugging;

namespace Zenmerio.Common
{
	public static class ErrorHandlingAdditions
	{
		public static void HandleError(
			this ErrorHandling handling)
		{
			switch (handling)
			{
				case ErrorHandling.Exception:
				throw new BreakingException();
				case ErrorHandling.None:
				break;
				// BreakPoint takes no action here; only unknown values reach
				// CommonDebug.BreakPoint.
				case ErrorHandling.BreakPoint:
				break;
				default:
				CommonDebug.BreakPoint("Unknown error handling");
				break;
			}
		}

		public static void HandleException(
			this ErrorHandling handling,
			Exception e)
		{
			switch (handling)
			{
				case ErrorHandling.BreakPoint:
				e.LogAndBreak();
				break;

				case ErrorHandling.None:
				break;

				// Unknown values fall through to the Exception case and rethrow e.
				default:
				case ErrorHandling.Exception:
				throw e;
			}
		}
	}
}
