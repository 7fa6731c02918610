/*
 * Display text for stats plot types: the name lists for each type, from long to short, and the
 * drawer menu items.
 */
using System.Collections.Generic;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
	internal static class StatsPlotTypeAdditions
	{
		public static IEnumerable<string> DisplayStrings(this StatsPlotType type)
		{
			switch (type) {
			case StatsPlotType.Histogram:
				return new List<string> {
					"Histogram"
				};
			case StatsPlotType.BoxAndWhisker:
				return new List<string> {
					"Box and Whisker Plot",
					"B&W Plot"
				};
			case StatsPlotType.Scatter:
				return new List<string> {
					"Scatter Plot",
					"Scatter"
				};
			// Any other plot type throws.
			default:
				throw new BreakingException();
			}
		}
		
		/// <summary>
		/// Not an extension method; it yields the three types in switch order, and only Scatter
		/// carries a hint.
		/// </summary>
		public static IEnumerable<IDrawerModel> GetMenuItemNames()
		{
			yield return new TextWithHint("Histogram");
			yield return new TextWithHint("Box and Whisker Plot");
			yield return new TextWithHint("Scatter Plot", "with optional regression");
		}
	}
}
