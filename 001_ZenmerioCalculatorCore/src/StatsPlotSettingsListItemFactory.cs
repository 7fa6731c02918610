/*
 * Builds the rows of the statistics plot settings screen: dataset and plot type pickers, data
 * column pickers, histogram options, scatter plot dot size, trend guess, regression and a link to
 * the summary screen. Rows edit a DatasetAndFriends entry, or its univariate or bivariate
 * settings, through lambdas. Changing the dataset or the plot type posts
 * StatsTypeSettingsDidChange so listeners can follow the new choice. The regression and summary
 * rows push new contexts when selected. Several rows read their settings once when built, so their
 * shown values or presence hold until the rows are rebuilt.
 */
#region using

using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.ListPick;
using Zenmerio.Common.Navigation;
using Zenmerio.Common.Notifications;

#endregion

namespace Zenmerio.Calculator.Core
{
	internal static class StatsPlotSettingsListItemFactory
	{
		public static IListItem PlotTypeRow(DatasetAndFriends friends)
		{
			IEnumerable<IDrawerModel> modelNames = StatsPlotTypeAdditions.GetMenuItemNames();
			return ListItems.KeyValue(ListPickModels.FromDrawerModels(() => (int)friends.PlotType, (int value) =>
			{
				// The notification is posted only when the picked type differs, so picking the
				// current type again does nothing. The index is cast to StatsPlotType, so the menu
				// names must follow the enum's order.
				if (friends.PlotType != (StatsPlotType)value)
				{
					friends.PlotType = (StatsPlotType)value;
					WJNotificationCenter.DefaultCenter.Post(NotificationKey.StatsTypeSettingsDidChange);
				}
			}, "Plot Type", modelNames));
		}

		public static IListItem HistogramTitleRow() => ListItems.Text("Histogram");

		public static IListItem ScatterPlotTitleRow() => ListItems.SectionTitle("Scatter Plot");
		public static IListItem BoxAndWhickerPlotTitleRow() => ListItems.SectionTitle("Box and Whisker Plot");

		public static IListItem HistogramBinWidthRow(DatasetUnivarPlotSettings settings)
		{
			List<string> itemNames = HistogramBinWidthModeAdditions.GetNames();
			return ListItems.KeyValue(
				ListPickModels.FromStrings(() => (int)settings.BinWidthMode, (int mode) => settings.BinWidthMode = (HistogramBinWidthMode)mode, "bin width mode", itemNames));
		}

		public static IListItem HistogramFixedBinWidthRow(DatasetUnivarPlotSettings settings)
		{
			HistogramBinWidthMode mode = settings.BinWidthMode;
			DoubleSettingsListItem item;
			// The mode is read once here. Outside Fixed mode this returns null, and a later switch
			// to Fixed is not reflected until the row is built again.
			if (mode == HistogramBinWidthMode.Fixed)
			{
				item = ListItems.Double(() => settings.FixedHistogramBinWidth,
										(double value) => settings.FixedHistogramBinWidth = value, "Fixed Bin Width", 3);
			}
			else
				item = null;

			return item;
		}
		internal static IListItem TrendGuessRow(DatasetBivarPlotSettings settings, IGetWindowModel window)
		{
			return new EquationListItem(settings.TrendGuess, window, 1, UserExpressionDisplayType.StatPlotGuess);
		}
		public static IListItem RoundOppositeRow(DatasetUnivarPlotSettings settings)
		{
			return ListItems.Boolean(() => settings.HistogramRoundOppositeAtEnd,
									 (bool b) => settings.HistogramRoundOppositeAtEnd = b, "Round opposite at end", AccessoryType.None);
		}

		public static IListItem ColumnRow
			(DatasetAndFriends friends,
			 Func<int> getter, Action<int> setter, string title, int passedInMinColumns)
		{
			// The list holds at least passedInMinColumns titles and always includes the current
			// index. With index 4 and minimum 2 there are 5 names; with index 0 and minimum 2
			// there are 2.
			int existingColumnsCount = getter() + 1;
			int colCount = Math.Max(passedInMinColumns, existingColumnsCount);
			List<string> columnNames = friends.Dataset.GetAllColumnTitles(colCount);
			return ListItems.KeyValue(ListPickModels.FromStrings(getter, setter, title, columnNames));
		}

		public static IListItem UnivarColumnRow(DatasetAndFriends friends)
		{
			DatasetUnivarPlotSettings settings = friends.UnivarPlotSettings;
			return ColumnRow(friends, () => settings.ColumnIndex, i => settings.ColumnIndex = i, "Column", 1);
		}
		public static IListItem XColumnRow(DatasetAndFriends friends)
		{
			DatasetBivarPlotSettings settings = friends.BivarPlotSettings;
			return ColumnRow(friends, () => settings.IDataColumnX, i => settings.IDataColumnX = i, "Column (x axis)", 2);
		}

		public static IListItem YColumnRow(DatasetAndFriends friends)
		{
			DatasetBivarPlotSettings settings = friends.BivarPlotSettings;
			return ColumnRow(friends, () => settings.IDataColumnY, i => settings.IDataColumnY = i, "Column (y axis)", 2);
		}

		static IEnumerable<DotDrawerModel> DotDrawerModels()
		{
			int min = 0;
			const int max = 20;
			Color color = UserExpressionStore.UserEquationColor(null, 0);
			// Radii 0 through 20 give 21 models in one colour. Because the loop starts at 0, the
			// picker position of each model equals its radius, which is the value DotSizeRow
			// stores.
			for (int i = min; i <= max; i++)
			{
				yield return new DotDrawerModel(i, color);
			}
		}

		static IListItem DotSizeRow(DatasetBivarPlotSettings settings)
		{
			IEnumerable<DotDrawerModel> dotModels = DotDrawerModels();
			FamilyDrawer familyDrawer = FamilyDrawers.Default;
			return ListItems.KeyValue(ListPickModels.FromDrawerModels(() => settings.UserDotSizeSetting,
								 i => settings.UserDotSizeSetting = i, "Dot radius", dotModels, null, null, familyDrawer, familyDrawer));
		}
		public static IListItem DotSizeRow(DatasetAndFriends friends) => DotSizeRow(friends.BivarPlotSettings);

		public static IListItem RegressionRow(DatasetBivarPlotSettings settings)
		{
			RegressionType mode = settings.RegressionType;
			int degree = settings.RegressionPolynomialDegree;
			// The right-hand text is built from the type and degree at build time. It stays fixed
			// after the pushed RegressionSettingsContext changes them, until the row is rebuilt.
			string right = mode.GetName(degree);
			IListItem result = ListItems.TwoColumnText("Regression", right);
			ContextAction action = ContextActions.Push<IWindowScreenContext>(parent => new RegressionSettingsContext(parent, settings));
			result.SetSelectionAction(action);
			return result;
		}

		public static IListItem NoRegressionItem(DatasetBivarPlotSettings settings)
		{
			IListItem result = ListItems.Text("none");
			return result;
		}

		public static IListItem DatasetRow(IGetWindowModel source)
		{
			StatDatasetStore store = source.GetDatasetStoreViaWM();
			// Names are read once here, so a dataset added later is not listed until the row is
			// rebuilt.
			List<string> modelNames = store.GetAllDatasetNames();
			return ListItems.KeyValue(ListPickModels.FromStrings(() => store.DatasetAndFriendsIndex,
							i =>
							{
								store.DatasetAndFriendsIndex = i;
								// Each dataset has its own plot type and settings: the rows and the
								// plot follow the picked one.
								WJNotificationCenter.DefaultCenter.Post(NotificationKey.StatsTypeSettingsDidChange);
							}, "Dataset", modelNames));
		}

		public static IListItem SummaryRow()
		{
			var item = ListItems.Drawer(
				new TextWithHint("Summary screen", "also on the table tab"), AccessoryType.Submenu);
			item.SetSelectionAction(ContextActions.Push<IScreenContext>(
										source => new StatsSummaryScreenContext(source as IGetWindowModel)));
			return item;
		}
	}
}
