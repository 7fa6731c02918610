/*
 * Draws and measures an expression UI state with the default family drawers. Measuring and bounds
 * are passed to the state itself. Drawing builds the state's default content element, wraps it in
 * a layout node, lays that out to the rectangle's size and draws it at the rectangle's location.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using System.Drawing;
using System.Numerics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class AbstractExpressionDrawer : IModelDrawer<IExpressionUIState>
	{
		public AbstractExpressionDrawer() { }

		public SizeF DoUnadjustedMeasureImplementation(SizeF internalAvailable, IExpressionUIState model)
		{
			return model.ResolveDoUnadjustedMeasure(internalAvailable, FamilyDrawers.Default);
		}

		public bool DrawImplementation(GraphicsContext g, RectangleF rect, IExpressionUIState model)
		{
			var elem = ExpressionElementFactories.DefaultExpressionContentElement(null, model, null);
			var node = new ExpressionUIStateLayoutNode(FamilyDrawers.Default, model, elem);
			((ILayout)node).Layout(rect.Size);
			node.LocalDraw(g, rect.Location);
			return true;
		}

		public RectangleF GetDrawingBoundsImplementation(RectangleF available, IExpressionUIState model)
		{
			return model.ResolveGetDrawingBounds(available, FamilyDrawers.Default);
		}
	}
}
