/*
 * Supplies the Android answers for the calculator app. It answers layout and settings questions
 * from the shared calculator code. At startup it renames the old database file and copies the
 * database again after a version change. Each of the two startup overrides runs the base startup
 * first and then adds its own step. The tab bar row and the platform settings rows are list pick
 * models whose integer values are enum values.
 */
using Zenmerio.Common.Contexts;
using System;
using System.Collections.Generic;
using System.Drawing;

using Splat;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;


using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.ListPick;
using AppEnvironment = Zenmerio.Common.AppEnvironment;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics.Tabs;


namespace Zenmerio.Calculator.Droid
{
    public class AndroidCalculatorApp : AndroidCalculatorFamilyApp, IPlatformCalculatorApp
    {
        public static bool DebugVersionAlwaysCopiesDatabase = false;

        #region Construct

        public AndroidCalculatorApp()
        {
        }

        #endregion

        /// <summary>
        /// Ads on the equation screen are placed in a bar along the bottom.
        /// </summary>
        public BarPositioningStrategy EquationScreenAdPositioningStrategy()
        {
            return Zenmerio.Common.Graphics.Bars.BarPositioningStrategies.Bottom;
        }
        
        /// <summary>
        /// Moves the database file under the old name to the new name in the app's files folder,
        /// but only when no file with the new name exists yet. When both exist, neither is touched
        /// and the debug hook for unexpected states is hit. When neither exists, nothing happens.
        /// </summary>
        public static void RenameDatabase(Context context)
        {
            string oldName = "foodknufflebar.db";
            string newName = "calculator.db";

            var path = context.FilesDir.Path;
            var oldFile = new Java.IO.File(path, oldName);
            var newFile = new Java.IO.File(path, newName);
            var oldExists = oldFile.Exists();
            var newExists = newFile.Exists();
            if (oldExists)
            {
                if (!newExists)
                {
                    oldFile.RenameTo(newFile);
                }
                else
                {
                    CommonDebug.ShouldNeverHappenBreakpoint();
                }
            }
        }

        public override void MainThreadDroidStartup(AppType app, IWindowContext mc, Context platformContext)
        {
            base.MainThreadDroidStartup(app, mc, platformContext);
            // Runs on the main thread, after the base startup has finished.
            RenameDatabase(platformContext);
        }

        public override void AnyThreadDroidStartup(AppType app, IWindowContext mc,
                                           Context platformContext)
        {
            base.AnyThreadDroidStartup(app, mc, platformContext);
            AppEnvironment.Html = new AndroidCalculatorHTMLFunctions();

            // Copy database?
            bool copyDatabase = false;
            var prevVersion = app.PreviousVersionName;
            var version = app.GetVersionName();
            // True on a first run, where no previous version is recorded, and whenever the
            // recorded version differs from the current one, so every update copies the database
            // again.
            copyDatabase |= prevVersion == null || prevVersion != version;

            // Do the copy
            if (copyDatabase)
            {
                DatabaseHelperWrapper.CallCopyDatabase(platformContext);
            }
        }

        public override string GetContactEmail()
        {
            return "contact@app.example";
        }

        /// <summary>
        /// The in-app product of the pro upgrade.
        /// </summary>
        public string GetProUpgradeName()
        {
            return "pro_upgrade";
        }

        /// <summary>
        /// Offered while the upgrade is not bought; the billing stand-in never buys it.
        /// </summary>
        public override bool CouldProUpgrade()
        {
            return this.GetCouldProUpgrade();
        }

        /// <summary>
        /// Tapping the tab already shown goes back to its root screen (MainTabActivity); switching
        /// tabs keeps each tab's stack.
        /// </summary>
        public bool ShouldClearTabStackWhenTappingTabBar(TabType tabTypeBefore, bool willChangeTabs)
        {
            return !willChangeTabs;
        }

        /// <summary>
        /// Android adds no rows of its own to the load screen.
        /// </summary>
        public IEnumerable<IListItem> GetLoadContextListItems()
        {
            yield break;
        }

        /// <summary>
        /// The tab bar has no room for a help tab, so help is a row of the settings list.
        /// </summary>
        public HelpLocation GetHelpLocation()
        {
            return HelpLocations.HelpOnSettings();
        }

        public static IListItem TabBarSettingsListItem(GlobalCalculatorSettings settings)
        {   
            // The pick index is the enum value: picking "Icons only", at index 1, stores
            // (TabBarTabType)1.
            Func<int> getter = () => (int)settings.TabBarTabType;
            Action<int> setter = 
                (x) => settings.UpdateTabBarTabType((TabBarTabType)x);
            // In TabBarTabType order; Text is the default.
            var strs = new List<String>() {"Icons and Text","Icons only","Text only"};
            var model = ListPickModels.FromStrings
                (getter, setter, "Tab Bar", strs);
            var result = ListItems.KeyValue(model);
            return result;
        }

        public IEnumerable<IListItem> PlatformSettingsListItems
            (IListItemCaching cache, Settings s)
        {
            // The item is cached under its key, so it is built once per cache. It uses the global
            // settings, not the settings passed in.
            yield return cache.GetOrCreateListItem("Android tab bar", () =>
                TabBarSettingsListItem(GlobalCalculatorSettings.G)
            );
        }
    }
}
