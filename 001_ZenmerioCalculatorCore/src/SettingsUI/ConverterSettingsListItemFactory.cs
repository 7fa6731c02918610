/*
 * Builds the settings-list rows for the unit converter section. Each row reads and writes a field
 * of the shared global converter settings through getter and setter lambdas.
 * GetConverterRowsForModel fetches each row from the caller's cache by a fixed key, so a row's
 * factory runs only when that key has nothing cached yet. It returns the rows with the title
 * first.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.ListPick;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    static class ConverterSettingsListItemFactory
    {
        public static IListItem ConverterSectionTitleRow()
        {
            return SettingsListItems.SectionTitleRow("Unit Converter");
        }

        public static IListItem MoreUnitsRow(ConverterSettings cs)
        {
            var units = new List<string> { "Default", "More" };
            // The picker works in indices: false shows as 0 ("Default") and true as 1 ("More").
            // Picking index 1 sets MoreUnits true, and any other index sets it false.
            return ListItems.KeyValue(ListPickModels.FromStrings(() => cs.MoreUnits ? 1 : 0, i => cs.MoreUnits = (i == 1), "Units", units, "Unknown"));
        }

        public static IListItem ImperialUnitsRow(ConverterSettings cs)
        {
            return ListItems.Boolean(() => cs.ImperialUnits,
                b => cs.ImperialUnits = b,
                "Imperial Units",
                AccessoryType.None);
        }

        public static List<IListItem> GetConverterRowsForModel(IListItemCaching cache)
        {
            var cs = GlobalCalculatorSettings.G.ConverterSettings;
            var moreUnitsRow = cache.GetOrCreateListItem("More units", () => MoreUnitsRow(cs));
            var imperialUnitsRow = cache.GetOrCreateListItem("Imperial units", () => ImperialUnitsRow(cs));
            // The title is fetched last but still placed first in the returned list.
            var title = cache.GetOrCreateListItem("title", ConverterSectionTitleRow);
            return new List<IListItem>
            {
                title,
                moreUnitsRow,
                imperialUnitsRow
            };
        }
    }
}
