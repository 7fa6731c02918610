/*
 * Model drawer for ExpressionUIStateList whose draw and measure both throw BreakingException.
 * DefaultDrawer hands out ModelDrawers.ExpressionRow for row lists instead.
 */
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.Expressions;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public class ExpressionListDrawer : ModelDrawer<ExpressionUIStateList>
	{
		public override bool DrawImplementation(GraphicsContext g, RectangleF rect, ExpressionUIStateList model)
		{
			throw new BreakingException();
		}

		public override SizeF DoUnadjustedMeasureImplementation(SizeF internalAvailable, ExpressionUIStateList model)
		{
			throw new BreakingException();
		}
	}
}
