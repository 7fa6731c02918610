/*
 * Extension methods that measure a list section's rows. Each row's element is fetched with layout
 * required, and its arranged height is read. One method returns the tallest row, and the other
 * returns the total height plus the native list's per-row leading. Both return NaN as soon as any
 * row has no element, so callers must treat NaN as "heights unknown".
 */
using System;
using System.Linq;
using System.Drawing;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Common.Graphics.ListView
{
    public static class IListViewSectionModelAdditions
    {
        public static float ComputeMaxRowHeight(this IListViewSectionModel model)
        {
            var numRows = model.Count;
            
            var maxHeight = 0f;
            for (int r = 0; r < numRows; r++)
            {
                var element = model.GetElement(r, true);
                if (element == null)
                {
                    // NaN signals an unknown height rather than a partial maximum; comparisons
                    // against it are always false.
                    return float.NaN;
                }
                var rect = element.Arranged;
                maxHeight = Math.Max(maxHeight, rect.Height);
            }
            return maxHeight;
        }

        /// <summary>
        /// Example: three rows of height 40, with a native list reporting leading 2 per row, give
        /// 120 + 6 = 126. Without a list, the result is 120.
        /// </summary>
        public static float CombinedHeightOfAllRows(this IListViewSectionModel model, INativeListElement listView)
        {
            var result = 0f;
            for (var r = 0 ; r < model.Count ; r++)
            {
                var element = model.GetElement(r, true);
                if (element == null)
                {
                    return float.NaN;
                }
                var height = element.Arranged.Height;
                result += height;
            }
            int rows = model.Count;
            if (listView != null)
            {
                // Leading is added only when a native list is given, once per row index.
                for (var r = 0 ; r < rows ; r++)
                {
                    result += listView.GetRowLeading(r);
                }
            }
            return result;
        }
    }
}
