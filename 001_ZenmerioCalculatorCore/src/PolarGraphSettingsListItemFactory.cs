/*
 * Builds the settings rows for polar graphs: title, start and end angle, plot intervals and
 * gridline style. Rows read and write a PolarGraphSettings object through lambdas. GetAllPolarRows
 * gets each row from a cache under a fixed string key.
 */
#region using

using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.ListPick;

#endregion

namespace Zenmerio.Calculator.Core
{
	internal static class PolarGraphSettingsListItemFactory
	{
		public static IListItem PolarGraphSectionTitleRow() => SettingsListItems.SectionTitleRow("Polar Graph");

		public static IListItem PolarGridlinesTypeRow(PolarGraphSettings graphSettings)
		{
			// The picked position is cast straight to GridlinesGeometry, so these names must stay
			// in the enum's numeric order: position 0 stores the value 0, shown as "Web".
			var itemNames = new List<string> { "Web", "Grid" };
			return ListItems.KeyValue(ListPickModels.FromStrings(() => (int)graphSettings.GridlinesGeometry,
																 (int i) => graphSettings.GridlinesGeometry = (GridlinesGeometry)i, "Polar Grid Lines", itemNames));
		}

		public static IListItem StartThetaRow(PolarGraphSettings graphSettings)
		{
			return ListItems.Double(() => graphSettings.StartTheta, (double x) => graphSettings.StartTheta = x, "Starting θ (radians)", 5);
		}

		public static IListItem EndThetaRow(PolarGraphSettings graphSettings)
		{
			return ListItems.Double(() => graphSettings.EndTheta, (double x) => graphSettings.EndTheta = x, "Ending θ (radians)", 5);
		}

		public static IListItem NIntervalsRow(PolarGraphSettings graphSettings)
		{
			Action<int> action1 = (int n) => graphSettings.NIntervals = n;
			// Bounded to 10 through 100000 with negatives disallowed, like the parametric row but
			// without the high-count warning.
			IntegerSettingsListItem item = ListItems.Integer(() => graphSettings.NIntervals, action1, "Initial plot intervals", 10, 100000);
			item.CanBeNegative = false;
			return item;
		}

		public static List<IListItem> GetAllPolarRows(IListItemCaching cache, PolarGraphSettings pgs)
		{
			IListItem titleRow = cache.GetOrCreateListItem("Polar Graph", PolarGraphSectionTitleRow);
			IListItem gridLinesRow = cache.GetOrCreateListItem("Polar grid lines", () => PolarGridlinesTypeRow(pgs));
			IListItem startThetaRow = cache.GetOrCreateListItem("Start theta", () => StartThetaRow(pgs));
			IListItem endThetaRow = cache.GetOrCreateListItem("End theta", () => EndThetaRow(pgs));
			IListItem nIntervalsRow = cache.GetOrCreateListItem("Theta Intervals", () => NIntervalsRow(pgs));
			// The gridlines row is fetched second but placed last in the returned list, after the
			// angle and interval rows.
			return new List<IListItem> { titleRow, startThetaRow, endThetaRow, nIntervalsRow, gridLinesRow };
		}
	}
}
