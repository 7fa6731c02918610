/*
 * Builds the extra settings rows for inequality graphs: a section title and a toggle bound to the
 * InequalityBoundaries flag of the given GraphSettings. AllInequalityRows fetches both from the
 * cache by key and returns them title first, and GetAllGraphRowsForModel appends them after the
 * plain graph rows.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;
using System.Collections.Generic;


namespace Zenmerio.Calculator.Core.SettingsUI
{
    static class InequalityGraphSettingsListItemFactory
    {
        public static IListItem InequalityTitleRow(GraphSettings gs)
        {
            return ListItems.SectionTitle("Inequality Graphing");
        }

        public static IListItem BoundariesRow(GraphSettings gs)
        {
            string text = "show boundaries";

            return ListItems.Boolean(
                () => gs.InequalityBoundaries,
                b => gs.InequalityBoundaries = b,
                text,
                AccessoryType.None);
        }


        #region gets

        /// <summary>
        /// These keys differ from the graph section's keys, so these rows never share a cache entry
        /// with those rows.
        /// </summary>
        public static List<IListItem> AllInequalityRows(IListItemCaching cache, GraphSettings gs)
        {
            return new List<IListItem>()
                {
                    cache.GetOrCreateListItem("inequality title", ()=>InequalityTitleRow(gs)),
                    cache.GetOrCreateListItem("inequality boundaries", ()=>BoundariesRow(gs)),
                };
        }

        #endregion gets
    }
}
