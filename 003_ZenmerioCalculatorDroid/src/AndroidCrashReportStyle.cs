/*
 * Enumerates three crash-report styles: In_App, Google and None. The default value is In_App.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using File = Java.IO.File;
using Java.IO;
using Java.Lang;

namespace Zenmerio.Calculator.Droid
{
    public enum AndroidCrashReportStyle
    {
        In_App,
        Google,
        None
    }
}
