/*
 * Lays out a list of expression states as a row. Each child is measured with the default family
 * drawer, and the sizes are combined by a wrapping-row combiner. The drawer paints nothing itself;
 * its drawing bounds start at the inset corner and take the measured size.
 */
#region

using System.Drawing;
using System.Linq;

#endregion

namespace Zenmerio.Common.Graphics.Expressions
{
	public class ExpressionRowDrawer : ModelDrawer<ExpressionUIStateList>
	{
		//---------------------------------------DoMeasure--------------------------------------------

		public override SizeF DoUnadjustedMeasureImplementation(SizeF internalAvailable,
			ExpressionUIStateList model)
		{
			// Select is lazy, so each child is measured only when the combiner enumerates the
			// sizes.
			var childSizes = model.Children.Select(s =>
				FamilyDrawers.Default.DoUnadjustedMeasure(internalAvailable, s));

			return SizeCombiners.WrappingRow(true, true)(internalAvailable, childSizes);
		}

		//---------------------------------------Draw--------------------------------------------

		public override bool DrawImplementation(GraphicsContext g, RectangleF rect,
			ExpressionUIStateList model)
		{
			return true;
		}

		public override RectangleF GetDrawingBoundsImplementation(RectangleF available,
			ExpressionUIStateList model)
		{
			var padding = model.Padding;
			var internalRect = available.Inset(padding);
			// The measurement is taken inside the rectangle inset by the padding, so the resulting
			// size leaves the padding out.
			var mySize = DoUnadjustedMeasureImplementation(internalRect.Size, model);
			var result = new RectangleF(internalRect.X, internalRect.Y, mySize.Width, mySize.Height);
			return result;
		}
	}
}
