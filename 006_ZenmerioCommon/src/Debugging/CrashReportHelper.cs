/*
 * Builds text for crash reports: two constant strings that frame the report, and a converter that
 * renders an unhandled-exception object.
 */
using System;

namespace Zenmerio.Common.Debugging
{
public static class CrashReportHelper
{
    public const string Instructions = "The debug info above usually gives a pretty good idea what went wrong.  If you want to add anything, please do it here, at the bottom.\n";
    public const string Stars = @"*********************************************";

    public static string ExceptionObjectToString(object exceptionObject)
    {
        Exception exception = exceptionObject as Exception;
        if (exception!=null)
        {
            return exception.EverythingDebugString();
        }
        // Any object that is not an Exception, null included, goes to ToStringWithBackup with
        // "null" as the backup text.
        return exceptionObject.ToStringWithBackup("null");
    }
}
}
