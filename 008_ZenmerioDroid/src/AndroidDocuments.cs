/*
 * Two enums, each with three options: crash report styles and model update levels.
 */
namespace Zenmerio.Droid
{
    public enum AndroidCrashReportStyle
    {
        In_App,
        Google,
        None
    }


    public enum AndroidModelUpdateType
    {
        None,
        AllButLayout,
        All
    }
}
