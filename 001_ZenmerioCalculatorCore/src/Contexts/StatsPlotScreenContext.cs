/*
 * Wraps the three plot screens, all built up front on the same window model, and shows the one
 * that matches the dataset's current plot type. It picks again when the stats type notification
 * fires and on each resume, after reloading the dataset store. An unrecognized plot type throws
 * BreakingException.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core.Contexts
{
	public partial class StatsPlotScreenContext : WindowModelWrapperScreenContext
	{
		public HistogramScreenContext HistogramContext { get; set; }
		public BoxAndWhiskerPlotContext BoxAndWhiskerPlotContext { get; set; }
		public ScatterPlotScreenContext ScatterPlotContext { get; set; }

		public StatsPlotScreenContext(IGetWindowModel getStore) : base(getStore)
		{
			HistogramContext = HistogramScreenContext.New(getStore);
			BoxAndWhiskerPlotContext = BoxAndWhiskerPlotContext.New(getStore);
			ScatterPlotContext = ScatterPlotScreenContext.New(getStore);
			WJNotificationCenter.DefaultCenter.AddObserver(this, NotificationKey.StatsTypeSettingsDidChange, (n) => UpdateContext()); 
			// Called in the constructor so that a current context exists before the first display.
			UpdateContext();
		}

		public void UpdateContext()
		{
			StatsPlotType type = this.GetDatasetStoreViaWM().DatasetAndFriends.PlotType;
			IScreenContext ctx = default;
			switch (type)
			{
				case StatsPlotType.Histogram:
					ctx = HistogramContext;
					break;
				case StatsPlotType.Scatter:
					ctx = ScatterPlotContext;
					break;
				case StatsPlotType.BoxAndWhisker:
					ctx = BoxAndWhiskerPlotContext;
					break;
				default:					throw new BreakingException();
			}
			SetCurrentContext(ctx);
		}

		public override ReloadType GetReloadTypeNextOrCurrentResume()
		{
			return ReloadType.None;
		}

		public override void OnResume()
		{
			// Loading first means UpdateContext reads the plot type from freshly loaded data.
			this.GetDatasetStoreViaWM().Load();
			UpdateContext();
			// The plot screens draw the dataset they were built for, so the shown one is built
			// again for the dataset picked meanwhile.
			ForceMajorReloadNextResume();
			base.OnResume();
		}
	}
}
