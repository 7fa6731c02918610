/*
 * Builds the crash report text in this order: the recently recorded operations, a separator line,
 * the full exception details, the system and app version text for the activity, another separator,
 * and a closing note that asks the user to add anything at the bottom.
 */
using System;

using Splat;

using Android.Runtime;

using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Droid
{
    #region Crash Handling

    public static class RaiseThrowableEventArgsAdditions
    {
        public static string EverythingDebugString(
            this RaiseThrowableEventArgs args, Android.App.Activity activity)
        {
            string line = "************************************************************************************\n";
            string conclusion = "The debug info above usually gives a pretty good idea what went wrong.  If you want to add anything, please do it here, at the bottom.\n";
            var ops = CommonDebug.RecentOperationsDebugText;
            return ops + 
                line + 
                args.Exception.EverythingDebugString() +
                "\n" +
                AndroidOSBuildAdditions.ToDebugString(activity) +
                "\n" +
                line +
                conclusion;
        }
    }

    #endregion
}
