/*
 * Base for the stats plot screens. It reads the dataset store through the window model on every
 * access, so the title bar always shows the current plot type's display strings. The options
 * button pushes a plot settings screen for this context.
 */
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Contexts
{
	public abstract class GenericPlotScreenContext : CalculatorActionContext
	{
		protected GenericPlotScreenContext(IGetWindowModel getStore) : base(getStore)
		{}

		protected DatasetAndFriends DatasetAndFriends
		{
			get
			{
				return this.GetDatasetStoreViaWM().DatasetAndFriends;
			}
		}

		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			IEnumerable<string> left = DatasetAndFriends.PlotType.DisplayStrings();
			const string right = "options";
			return TitleBarInfos.WithButtons(left, right, null);
		}

		public override void RightButtonPressed()
		{
			var next = new StatsPlotSettingsContext(this);
			this.Push(next);
		}
	}
}
