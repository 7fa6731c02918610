/*
 * Family drawer that hands back the shared graph-settings horizontal line drawer for every
 * horizontal line model, whatever the model holds.
 */
using Zenmerio.Calculator.Core;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class GraphSettingsHorizontalLineFamilyDrawer : DefaultDrawer
	{
		public GraphSettingsHorizontalLineFamilyDrawer() { }

		public override IModelDrawer<HorizontalLineDrawerModel> GetDrawer(HorizontalLineDrawerModel model)
		{
			return CalculatorModelDrawers.GraphSettingsHorizontalLine;
		}
	}
}
