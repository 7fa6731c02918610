/*
 * Drives a settings screen that picks how the population mean of the univariate plot column is
 * set: unknown, the current sample mean, or a typed value. The state lives on the column's
 * PopulationMean object, and every row reads it when the row is built. Each mode change goes
 * through SetMode, which calls Reload afterwards. When the screen pauses, the dataset cache is
 * cleared and the current dataset is saved.
 */
using System;
using System.Collections.Generic;

using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Notifications;

using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;

using Zenmerio.Common.Resources;

using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Maths.Stats;

using Zenmerio.Calculator.Resources;

namespace Zenmerio.Calculator.Core.Contexts
{
	internal class PopulationMeanContext : AbstractCalculatorSettingsScreenContext
	{
		public PopulationMeanContext()
		{
		}

		public PopulationMean GetPopulationMean()
		{
			var column = this.Column;
			var ret = column.PopulationMean;
			return ret;
		}

		/// <summary>
		/// The column is fetched again from the shared dataset holder on every access rather than
		/// held in a field, so each call sees whichever column is current at that moment.
		/// </summary>
		public StatDatasetColumn Column
		{
			get 
			{
				var dsf = StaticStatsDatasets.DatasetAndFriends;
				var ret = dsf.GetColumnForUnivarPlot (true);
				return ret;
			}
		}

		/// <summary>
		/// This is the single path for changing the mode, so Reload runs after every change,
		/// including the one made by SetEnteredValue.
		/// </summary>
		public void SetMode(PopulationMeanMode mode)
		{
			var mean = GetPopulationMean ();
			mean.Mode = mode;
			Reload ();
		}

		public PopulationMeanMode GetMode()
		{
			var mean = GetPopulationMean ();
			var ret = mean.Mode;
			return ret;
		}


		/// <summary>
		/// The check mark appears only while the mode is Unknown. The selection action casts the
		/// context it receives back to PopulationMeanContext before switching the mode.
		/// </summary>
		public IListItem NoneRow()
		{
			var mode = GetMode (); 
			var accessoryType = 
				mode == PopulationMeanMode.Unknown ?
				AccessoryType.Check :
				AccessoryType.None;
			var ret = 
				ListItems.Drawer ("unknown", accessoryType);
			ret.SetSelectionAction (context => (context as PopulationMeanContext).SetMode (PopulationMeanMode.Unknown));
			return ret;
		}

		/// <summary>
		/// The mean is taken over the column's data as sorted doubles. It is formatted with the
		/// number display settings current at call time.
		/// </summary>
		public string CurrentSampleMeanString()
		{
			var column = this.Column;
			var mean = column.GetDataAsSortedDoubles ().Mean ();
			var numberDisplaySettings = Settings.S.GetNumberDisplaySettings ();
			var ret = mean.DisplayString (numberDisplaySettings);
			return ret;
		}

		/// <summary>
		/// Unlike the other rows, choosing this one also posts a pop-screen request after setting
		/// the mode, so the user leaves the screen.
		/// </summary>
		public void SampleMeanRowSelected()
		{
			SetMode (PopulationMeanMode.UseSampleMean);
			NotificationCenter.DefaultCenter.PostPopScreenRequest(this);
		}

		public IListItem SampleMeanRow()
		{
			var mode = GetMode (); 
			var accessoryType = 
				mode == PopulationMeanMode.UseSampleMean ?
				AccessoryType.Check :
				AccessoryType.None;
			// The sample mean is embedded in the title when the row is built, so the text shows
			// the value at that moment.
			var title = "use sample mean (currently " + CurrentSampleMeanString() + ")";
			var ret = 
				ListItems.Drawer (title, accessoryType);
			ret.SetSelectionAction (context => (context as PopulationMeanContext).SampleMeanRowSelected ());
			return ret;
		}

		/// <summary>
		/// The value is stored before the mode switches to Value, so the Reload inside SetMode runs
		/// with the new value already in place.
		/// </summary>
		public void SetEnteredValue(double value)
		{
			var mean = GetPopulationMean ();
			mean.EnteredValue = value;
			SetMode (PopulationMeanMode.Value);
		}

		public IListItem EnteredValueRow()
		{
			var mean = GetPopulationMean ();
			// The getter lambda captures the PopulationMean object fetched when the row was built.
			// The setter routes through SetEnteredValue, so entering a number also selects Value
			// mode.
			var ret =ListItems.Double (() => mean.EnteredValue, x => SetEnteredValue(x), "Enter value");
			return ret;
		}

		public override IEnumerable<IListItem> GetRowsForModel ()
		{
			yield return NoneRow ();
			yield return SampleMeanRow ();
			yield return EnteredValueRow ();
		}

		public override TitleBarInfo GetTitleBarInfo ()
		{
			// Two names are supplied, a full one and an abbreviated one.
			IEnumerable<string> names = new List<string> { "Population mean", "Pop. mean" };
			return new TitleBarInfo(names, null, null);
		}

		public override void OnPause ()
		{
			StaticStatsDatasets.ClearCache ();
			StaticStatsDatasets.SaveCurrentDatasetAndFriends ();
		}
	}
}
