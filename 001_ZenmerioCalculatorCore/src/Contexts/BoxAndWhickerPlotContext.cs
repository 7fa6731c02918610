/*
 * Screen context for the statistics box-and-whisker plot. It reports itself as a StatsPlot screen,
 * builds its element from the shared static dataset and asks for a full reload on resume.
 */
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics.Stats;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
	public class BoxAndWhickerPlotContext : GenericPlotScreenContext
	{
		public BoxAndWhickerPlotContext()
		{
		}

		public override ScreenContextType GetScreenContextType()
		{
			return ScreenContextType.StatsPlot;
		}

		protected override IElement CreateElement()
		{
			// Static, shared dataset: every instance of this context plots the same data.
			var friends = StaticStatsDatasets.DatasetAndFriends;
			var element = new BoxAndWhiskerPlotElement(friends);

			return element;
		}

		public override ReloadType GetDefaultReloadTypeOnResume()
		{
			return ReloadType.Full;
		}
	}
}
