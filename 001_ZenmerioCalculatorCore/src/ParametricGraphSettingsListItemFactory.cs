/*
 * Builds the settings rows for parametric graphs: a section title, the start and end of t, and the
 * number of plot intervals. Each row edits a ParametricGraphSettings object directly through
 * lambdas. GetAllParametricRows fetches every row from a cache by a fixed string key and returns
 * them in display order.
 */
#region using

using System.Collections.Generic;
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

#endregion

namespace Zenmerio.Calculator.Core
{
	internal static class ParametricGraphSettingsListItemFactory
	{
		public static IListItem SectionTitleRow() =>
			SettingsListItems.SectionTitleRow("Parametric Graph");

		public static IListItem TStartRow(ParametricGraphSettings graphSettings) =>
			ListItems.Double(() => graphSettings.TStart, (double x) => graphSettings.TStart = x, "Initial t", 5);

		public static IListItem TEndRow(ParametricGraphSettings graphSettings) =>
			ListItems.Double(() => graphSettings.TEnd, (double x) => graphSettings.TEnd = x, "Ending t", 5);

		public static IListItem NIntervalsRow(ParametricGraphSettings graphSettings)
		{
			// The hint is empty below 10000 intervals and shows a warning at 10000 or more, so
			// 9999 shows nothing and 10000 shows the text.
			TextWithHint hint = TextWithHints.WidthShrinking("Initial plot intervals",
				() => graphSettings.NIntervals < 10000
						  ? ""
						  : "Drawing a lot of lines can lead to hangs and crashes. Instead of increasing the number of intervals, you may want to pick starting and ending t that are very close together.");

			// Entry is bounded to 10 through 100000, and negatives are turned off on the returned
			// item.
			IntegerSettingsListItem item = ListItems.Integer(() => graphSettings.NIntervals, (int n) => graphSettings.NIntervals = n, hint, 10, 100000);
			item.CanBeNegative = false;
			return item;
		}

		public static List<IListItem> GetAllParametricRows(IListItemCaching cache, ParametricGraphSettings pgs)
		{
			IListItem titleRow = cache.GetOrCreateListItem("Parametric Graph Title", SectionTitleRow);
			IListItem tStart = cache.GetOrCreateListItem("Parametric t start", () => TStartRow(pgs));
			IListItem tEnd = cache.GetOrCreateListItem("Parametric t end", () => TEndRow(pgs));
			IListItem nIntervals = cache.GetOrCreateListItem("Parametric NIntervals", () => NIntervalsRow(pgs));
			return new List<IListItem> { titleRow, tStart, tEnd, nIntervals };
		}
	}
}
