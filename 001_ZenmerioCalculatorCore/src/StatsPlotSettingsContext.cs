/*
 * Settings screen for statistics plots whose rows depend on the plot type of the current dataset.
 * Each build fetches the dataset and its companions from the window's dataset store and starts
 * with plot-type and dataset rows. A helper then adds histogram, scatter or box-and-whisker rows,
 * and a summary row comes last. When the screen pauses, it clears the store's cache and then saves
 * the current dataset through the store.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core
{
	internal class StatsPlotSettingsContext
		: AbstractCalculatorSettingsScreenContext
	{
		#region Init

		public StatsPlotSettingsContext(IGetWindowModel window) : base(window) {
			// The rows follow the plot type, so a change of type rebuilds them.
			WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, NotificationKey.StatsTypeSettingsDidChange, () => this.ReloadWhenPossible());
		}
		
		/// <summary>
		/// The title is fixed as Plot Settings, with no right button title, whatever tryHard is.
		/// </summary>
		public override TitleBarInfo GetTitleBarInfo(bool tryHard) {
			return new TitleBarInfo("Plot Settings", null);
		}

		#endregion
		#region Current Stuff
		
		/// <summary>
		/// This is read from the window's dataset store on every access, so rows are built from whatever
		/// dataset is current at that moment.
		/// </summary>
		Calculator.Core.Maths.Stats.DatasetAndFriends DatasetAndFriends {
			get {
				var dnf = this.GetDatasetStoreViaWM().DatasetAndFriends;
				return dnf;
			}
		}

		/// <summary>
		/// Goes through DatasetAndFriends, so it also follows whichever dataset is current.
		/// </summary>
		Calculator.Core.Maths.Stats.DatasetUnivarPlotSettings UnivarSettings {
			get {
				var dnf = DatasetAndFriends;
				var settings = dnf.UnivarPlotSettings;
				return settings;
			}
		}

		#endregion
		#region View Model Setup
		
		/// <summary>
		/// The rows are listed as title, column choice, bin width, fixed bin width and
		/// round-opposite, which is not the order in which they are built.
		/// </summary>
		List<IListItem> GetHistogramRowsForModel()
		{
			var settings = UnivarSettings;
			var dnf = DatasetAndFriends;

			var titleRow = StatsPlotSettingsListItemFactory.HistogramTitleRow();
			var binRow = StatsPlotSettingsListItemFactory.HistogramBinWidthRow(settings);
			var fixedBinRow = StatsPlotSettingsListItemFactory.HistogramFixedBinWidthRow(settings);
			var roundOppRow = StatsPlotSettingsListItemFactory.RoundOppositeRow(settings);
			var varRow = StatsPlotSettingsListItemFactory.UnivarColumnRow(dnf);
			var rows = new List<IListItem> { titleRow, varRow, binRow, fixedBinRow, roundOppRow };
			return rows;
		}

		/// <summary>
		/// Scatter rows use the bivariate settings, with separate X and Y column pickers and a
		/// regression choice.
		/// </summary>
		List<IListItem> GetScatterPlotRowsForModel()
		{
			var dnf = DatasetAndFriends;
			var settings = dnf.BivarPlotSettings;

			var titleRow = StatsPlotSettingsListItemFactory.ScatterPlotTitleRow();
			var xRow = StatsPlotSettingsListItemFactory.XColumnRow(dnf);
			var yRow = StatsPlotSettingsListItemFactory.YColumnRow(dnf);
			var regRow = StatsPlotSettingsListItemFactory.RegressionRow(settings);
			var rows = new List<IListItem> { titleRow, xRow, yRow, regRow};
			return rows;
		}

		/// <summary>
		/// Only a title and the column choice, taken from the dataset object.
		/// </summary>
		List<IListItem> GetBoxAndWhiskerPlotRowsForModel()
		{
			var dnf = DatasetAndFriends;
			var settings = dnf.UnivarPlotSettings;

			var titleRow = StatsPlotSettingsListItemFactory.BoxAndWhickerPlotTitleRow();
			var varRow = StatsPlotSettingsListItemFactory.UnivarColumnRow(dnf);
			var rows = new List<IListItem> { titleRow, varRow };
			return rows;
		}

		/// <summary>
		/// The plot type and dataset rows always come first, followed by the rows for the selected
		/// plot type and the summary row. A plot type the switch does not list adds nothing beyond those two rows.
		/// </summary>
		public override IEnumerable<IListItem> GetRowsForModel() {
			var dnf = DatasetAndFriends;

			var typeRow = StatsPlotSettingsListItemFactory.PlotTypeRow(dnf);
			var dsRow = StatsPlotSettingsListItemFactory.DatasetRow(this);

			var rows = new List<IListItem> { typeRow, dsRow };

			switch (dnf.PlotType) {
				case StatsPlotType.Histogram:
					var hRows = GetHistogramRowsForModel();
					rows.AddRange(hRows);
					break;
				case StatsPlotType.Scatter:
					var sRows = GetScatterPlotRowsForModel();
					rows.AddRange(sRows);
					break;
				case StatsPlotType.BoxAndWhisker:
					var wRows = GetBoxAndWhiskerPlotRowsForModel();
					rows.AddRange(wRows);
					break;
				default: break;
			}
			// The summary row always comes after the type-specific rows, and nulls are removed
			// last, so a null from any factory leaves no empty row.
			rows.Add(StatsPlotSettingsListItemFactory.SummaryRow());
			rows.RemoveAll(item => item == null);
			return rows;
		}

		#endregion
		#region Saves and Un-Loads
		
		/// <summary>
		/// Clears the cache first and then saves the current dataset, passing this context to the
		/// save; each call looks up the store through the window model again.
		/// </summary>
		public override void OnPause()
		{
			this.GetDatasetStoreViaWM().ClearCache();
			this.GetDatasetStoreViaWM().SaveCurrentDatasetAndFriends(this);
		}

		#endregion
	}
}
