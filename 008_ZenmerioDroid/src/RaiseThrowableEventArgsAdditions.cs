/*
 * Builds the text of a crash report. It puts the recent recorded operations first, then a
 * separator, the exception's full debug text, the activity's class and lifecycle state, a second
 * separator, and finally a note for anyone adding details.
 */
using System;

using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Droid
	{
	public static class RaiseThrowableEventArgsAdditions
		{
		public static string EverythingDebugString(this RaiseThrowableEventArgs args, Activity activity)
			{
			var separator = "*************************************************************************************************************************************************************************************";
			var description = "The debug info above usually gives a pretty good idea what went wrong.  If you want to add anything, please do it here, at the bottom.\n";
			var recentTrace = CommonDebug.RecentOperationsDebugText;
			var exception = args.Exception;
			// ToDebugString gives "null" for a missing activity, so a null activity still produces
			// a report.
			var everything = recentTrace
				+ separator
				+ exception.EverythingDebugString()
				+ "\n"
				+ activity.ToDebugString()
				+ "\n"
				+ separator
				+ description;
			return everything;
			}
		}
	}
