/*
 * Keeps the crash report style in the app's default shared preferences and offers it as a row in
 * the settings list. The constructor loads the stored style into both the current copy and the
 * saved copy. Picking a value in the row sets the current style, and the save step writes it only
 * when it differs from the saved copy. After that write both copies match again.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Preferences;

using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.ListPick;
using Zenmerio.Common.Graphics;


namespace Zenmerio.Calculator.Droid
{
    public class AndroidCrashReportSettings : ICrashReportSettings
    {
        #region Construct

        public AndroidCrashReportSettings(Context context)
        {
            Context = context;
            var crs = this.GetCrashReportStyle(context);
            this.SavedCrashReportStyle = crs;
            this.CrashReportStyle = crs;
        }

        #endregion

        #region WriteSettings

        public const string CrashReportStyleKey = "CrashReportStyle";

        /// <summary>
        /// Writes only when the value has changed, so picking the value already shown costs no
        /// preference write.
        /// </summary>
        public void UpdateSavedCrashReportStyle(Context context)
        {
            var crs = SavedCrashReportStyle;
            if (CrashReportStyle != crs)
            {
                SavedCrashReportStyle = CrashReportStyle;
                this.SetCrashReportStyle(context, this.CrashReportStyle);
            }
        }

        public AndroidCrashReportStyle CrashReportStyle { get; set; }
        public AndroidCrashReportStyle SavedCrashReportStyle { get; set; }

        /// <summary>
        /// The context whose preferences keep the style.
        /// </summary>
        Context Context { get; set; }

        #endregion

        #region SharedPreferences

        public AndroidCrashReportStyle GetCrashReportStyle(Context context)
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(context);
            // When nothing is stored, the default 0 is read, which gives the first style.
            int value = prefs.GetInt(CrashReportStyleKey, 0);
            return (AndroidCrashReportStyle)value;
        }

        public void SetCrashReportStyle(Context context, AndroidCrashReportStyle value)
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(context);
            var editor = prefs.Edit();

            editor.PutInt(CrashReportStyleKey, (int)value);

            // Apply updates the in-memory preferences at once and writes them to disk in the
            // background.
            editor.Apply();

            this.SavedCrashReportStyle = value;
            this.CrashReportStyle = value;
        }

        #endregion

        public IEnumerable<IListItem> GetSettingsListItems(IListItemCaching cache)
        {
            // The row reads the current style, not the saved one.
            Func<int> vGetter = () => (int)this.CrashReportStyle;
            // A pick is kept in the preferences at once.
            Action<int> vSetter = (x) =>
            {
                this.CrashReportStyle = (AndroidCrashReportStyle)x;
                this.UpdateSavedCrashReportStyle(this.Context);
            };
            var title = "Crash Reporting";

            var strs = AndroidCrashReportStyleAdditions.GetDisplayStrings();
            var model = ListPickModels.FromStrings(vGetter, vSetter, title, strs);

            var item = cache.GetOrCreateListItem("Android crash report", () => ListItems.KeyValue(model));
            var result = new List<IListItem>() { item };
            return result;
        }
    }

    public static class AndroidCrashReportStyleAdditions
    {
        /// <summary>
        /// Row labels in the order of the style values: the label at index i is shown for style i,
        /// and picking it chooses style i.
        /// </summary>
        public static List<String> GetDisplayStrings()
        {
            var result = new List<String>();

            result.Add("In App");
            result.Add("Google");
            result.Add("None");

            return result;
        }
    }
}
