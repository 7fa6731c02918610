/*
 * Lists polynomial solver choices, with the ad bar placed at the bottom. Every platform except iOS
 * gets a system solver row first, followed by one selection row for each solver numbered 1 through
 * 10.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Contexts
{
	internal class PolynomialSolverListContext : WindowModelListScreenContext
	{
		public PolynomialSolverListContext(IGetWindowModel window) : base(window) { }

		public override IEnumerable<IListItem> GetRowsForModel()
		{
			if (!WJOperatingSystem.Current.IsIOS())
			{
				yield return CalculatorListItems.SystemSolverListItem();
			}
			int nSolvers = 10;
			// Inclusive bounds give ten rows, with i running from 1 to 10, and each number is
			// passed to the selection row builder.
			for (int i = 1; i <= nSolvers; i += 1)
			{
				yield return CalculatorListItems.PolynomialSolverSelectionListItem(i);
			}
		}

		public override BarPositioningStrategy GetAdPositioningStrategy()
		{
			return BarPositioningStrategies.Bottom;
		}

		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			return TitleBarInfos.FromTitles(new[] { "Polynomial Solvers", null });
		}
	}
}
