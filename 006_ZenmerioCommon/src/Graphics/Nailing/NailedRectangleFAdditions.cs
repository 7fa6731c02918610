/*
 * Helpers that place a child rectangle against a parent rectangle using nail proportions.
 * ResolveNail finds where the child's nail target should go and returns how far the child must
 * move to get there. The other helpers turn proportions into absolute points and place a size so
 * that its proportional point lands on a given point.
 */
using Drawing = System.Drawing;


namespace Zenmerio.Common.Graphics.Nailing
{
    public static class NailedRectangleFAdditions
    {
		/// <summary>
		/// Returns a rectangle, which must be added to child's desired location to generate its actual, resolved location. 
		/// </summary>
		public static Drawing.RectangleF ResolveNail(this Drawing.RectangleF parentRect, object child, Nail nail, Drawing.RectangleF childRect, object parent)
		{
            // A child without a nail target uses a NaN rectangle, which is then resolved against
            // childRect.
            Drawing.RectangleF childTarget = (child as IGetNailTarget)?.GetNailTarget() ?? RectangleFAdditions.NaN;
            var childTargetResolved = RectangleFAdditions.ResolveNaN(childTarget, childRect);
            var nailed = childTargetResolved.Size.WithNail(parentRect, nail, parent as IStylable);
			// The returned rectangle's location is the shift to add, and its size is the child's
			// own size.
			var delta = nailed.Location.Minus(childTargetResolved.Location);
			var rv = new Drawing.RectangleF(delta, childRect.Size);
			return rv;
		}

		public static Drawing.RectangleF WithNail(this Drawing.RectangleF outerRect, Drawing.SizeF innerSize, float nailOuterX, float nailOuterY, float nailInnerX, float nailInnerY)
		{
			float outerX = outerRect.ProportionalX(nailOuterX);
			float outerY = outerRect.ProportionalY(nailOuterY);
			return RectangleFAdditions.RectangleRelativeToPoint(outerX, outerY, innerSize.Width, innerSize.Height, nailInnerX, nailInnerY);
		}

		/// <summary>
		/// The rectangle's point at (nailMyX, nailMyY) of its own size lands on the external point.
		/// A size of 10x20 with proportions (0, 1) and external point (5, 5) gives a rectangle at
		/// (5, -15) with size 10x20.
		/// </summary>
		public static Drawing.RectangleF Nailed(this Drawing.SizeF size, float nailMyX, float nailMyY, float nailExternalX, float nailExternalY)
		{
			float width = size.Width;
			float height = size.Height;
			float offsetX = width * nailMyX;
			float offsetY = height * nailMyY;
			return new Drawing.RectangleF(nailExternalX - offsetX, nailExternalY - offsetY, width, height);
		}
    }
}
