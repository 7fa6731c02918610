/*
 * Works out which calculator family app is running from the package name and does the one-time
 * process setup. The setup sends debug output to the Android log and chooses the platform app. It
 * then wires up the database connection and the version name, builds the main window context and
 * starts the shared app environment.
 */
using System;

using Android.Content;

using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Droid;



namespace Zenmerio.Calculator.Droid
{
    public static class AndroidStartupTasks
    {
        /// <summary>
        /// Maps each family member to its shared Android app object; a value that has no case
        /// throws.
        /// </summary>
        public static AndroidApp GetPlatformApp(CalculatorFamilyAppType calculator)
        {
            switch (calculator.GetWhichCalculatorFamilyApp())
            {
                case CalculatorFamilyAppEnum.FreeCalculator:
                    return AndroidCalculatorFamilyApps.Calculator;
                case CalculatorFamilyAppEnum.DaysBetweenDates:
                    return AndroidCalculatorFamilyApps.DaysBetweenDates;
                case CalculatorFamilyAppEnum.FrontEndTest:
                    return AndroidCalculatorFamilyApps.FrontEndTest;
                case CalculatorFamilyAppEnum.TriangleSolver:
                    return AndroidCalculatorFamilyApps.TriangleSolver;
            }
			throw new BreakingException();
        }

        /// <summary>
        /// An unknown package name hits the debug hook and falls back to the free calculator, so
        /// startup still goes on.
        /// </summary>
        public static CalculatorFamilyAppType GetAppType(Context activity)
        {
            var packageName = activity.PackageName;
            switch(packageName)
            {
                case "com.zenmerio.freegraphingcalculator":
                    return CalculatorFamilyAppTypes.FreeCalculator;
                case "com.zenmerio.trianglesolver":
                    return CalculatorFamilyAppTypes.TriangleSolver;
                case "com.zenmerio.daysbetweendates":
                    return CalculatorFamilyAppTypes.DaysBetweenDates;
                default:
                    CommonDebug.ShouldNeverHappenBreakpoint();
                    return CalculatorFamilyAppTypes.FreeCalculator;
            }
        }

        #region Startup
        /// <summary>
        /// Static, so it lives for the whole process, and every call to AppSetup after the first
        /// does nothing.
        /// </summary>
        static bool _FirstCreation = true;

        public static void AppSetup(Context context)
        {
            var first = _FirstCreation;
            if (first)
            {
                // Cleared before any setup step runs, so a setup that throws part way through is
                // not run again.
                _FirstCreation = false;

				Action<string> ci = (s) =>
                {
                    AndroidOperatingSystem.DebugLogString(s);
                };
                CommonDebug.SetWriteLine(ci);
                var opSys = new AndroidOperatingSystem();
                var appType = GetAppType(context);
                var app = GetPlatformApp(appType);
                
                // The window context is made before the startup hooks run, and it reads the app
                // type, the file system, the main screen and the version name (as it loads the
                // settings), and may open the user database, as it is made.
                CoreStartupTasks.PreStartup(opSys, appType, app, context);
                // The connection getter and the version name are both set before CreateMainContext
                // below, which reads them.
                CalculatorSQLiteHelper.ConnectionGetter = opSys.GetSQLiteConnectionGetter(context);
                appType.SetVersionName(AndroidApp.VersionName(context));
                var screenMetadata = app.GetDefaultScreenElementMetadata();
                var store = app.CreateAutosaveStore(0);
                // The same store is passed as both of the first two arguments.
                var mainContext = app.CreateMainContext(store, store, null, null);

                AppEnvironment.Startup(opSys, appType,
                                       app, mainContext, screenMetadata, context);
                // Settings' Crash Reporting row: the style kept in the app's preferences.
                GlobalCalculatorSettings.G.CrashReportSettings = new AndroidCrashReportSettings(context);
            }
        }
#endregion
    }
}
