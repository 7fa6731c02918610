/*
 * Declares a contract that builds crash report settings list items through a list item cache, and
 * a companion static class holding the suggested title for those settings.
 */
#region Using directives

using System.Collections.Generic;

using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;

#endregion

namespace Zenmerio.Calculator.Core
{
    public interface ICrashReportSettings
    {
        IEnumerable<IListItem> GetSettingsListItems(IListItemCaching cache);
    }

    public static class ICrashReportSettingsAdditions
    {
        public const string SuggestedTitle = "Crash Reporting";
    }
}
