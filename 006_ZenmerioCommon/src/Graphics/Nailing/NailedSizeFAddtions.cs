/*
 * Places a size inside a target rectangle according to a Nail, then shifts the result by an offset
 * scaled to the parent's font. RectangleWithNail treats an outer size as a rectangle and places
 * the inner size against it.
 */
using Drawing = System.Drawing;

namespace Zenmerio.Common.Graphics.Nailing
{
	public static class NailedSizeFAddtions
	{
		public static Drawing.RectangleF WithNail(this Drawing.SizeF size, Drawing.RectangleF toRect, Nail nail, IStylable deltaSource = null)
		{
			float nailParentAbsoluteX = toRect.ProportionalX(nail.ParentProportions.X);
			float nailParentAbsoluteY = toRect.ProportionalY(nail.ParentProportions.Y);
			Drawing.PointF actualOffset;
			if (deltaSource != null)
			{
				// The offset is the nail's delta times the parent font's point size, passed
				// through MultiplyAndRound. With a delta of (0, -0.15) and a 20-point font, the
				// offset is (0, -3). Without a style source, the offset is zero.
				float pointSize = deltaSource.GetFontViaSS().GetPointSize();
				actualOffset = nail.DeltaXYParentFontProportion.MultiplyAndRound(pointSize);
			}
			else
			{
				actualOffset = new Drawing.PointF(0, 0);
			}
			var rv = size.Nailed(nail.ChildProportions.X, nail.ChildProportions.Y, nailParentAbsoluteX, nailParentAbsoluteY).Plus(actualOffset);
			return rv;
		}

		public static Drawing.RectangleF RectangleWithNail(this Drawing.SizeF outerSize, Drawing.SizeF innerSize, float nailOuterX, float nailOuterY, float nailInnerX, float nailInnerY)
		{
			return outerSize.ToRectangleF().WithNail(innerSize, nailOuterX, nailOuterY, nailInnerX, nailInnerY);
		}
	}
}
