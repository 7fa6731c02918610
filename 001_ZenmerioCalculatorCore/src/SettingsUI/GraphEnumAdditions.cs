/*
 * Maps GridlineSpacing values to the labels shown in the settings picker and builds the full label
 * list in enum order.
 */
using Zenmerio.Common.ListPick;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    static class GraphEnumAdditions
    {
        public static string DisplayName(this GridlineSpacing type)
        {
            switch (type)
            {
                case GridlineSpacing.Close: return "Close Together";
                case GridlineSpacing.Far: return "Far Apart";
                // Any value not listed gets the one fallback name, so the list still has one
                // entry per enum value.
                default: return "Unknown gridlines type";
            }
        }

        public static List<string> GraphGridlinesTypeDisplayNames {
            get {
                // Enum.GetValues returns values in ascending numeric order, so the label at
                // position i belongs to the i-th smallest value. The gridlines row relies on that
                // position matching the integer value.
                var allTypes = Enum.GetValues(typeof(GridlineSpacing)).Cast<GridlineSpacing>().ToList();
                var ret = new List<string>();
                foreach (var t in allTypes)
                {
                    ret.Add(t.DisplayName());
                }
                return ret;
            }
        }
    }
}
