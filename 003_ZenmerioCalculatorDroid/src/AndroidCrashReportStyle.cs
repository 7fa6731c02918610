using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using ActivityManager = Android.App.ActivityManager;
using File = Java.IO.File;
using Java.IO;
using Java.Lang;
using Process = Android.OS.Process;

namespace Zenmerio.Calculator.Droid
{
    /// <summary>
    /// Ways crash reports can be handled: in the app, through Google, or not at all.
    /// </summary>
    public enum AndroidCrashReportStyle
    {
        In_App,
        Google,
        None
    }
}
