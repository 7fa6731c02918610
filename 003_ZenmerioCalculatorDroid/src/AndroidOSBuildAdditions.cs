/*
 * Builds a debug text with the operating system details, one per line, followed by a last line
 * with the app's version name read from the activity.
 */
using System;

using Android.App;

using Zenmerio.Common;


namespace Zenmerio.Calculator.Droid
{

    #region Building Debugging Strings

    public static class AndroidOSBuildAdditions
    {
        public static string ToDebugString(Activity activity)
        {
            var version = AndroidApp.VersionName(activity);
            var result = AppEnvironment.OperatingSystem.InfoStringWithNewlines() + "\nApp Version: " + version;

            return result;
        }
    }

    #endregion
}
