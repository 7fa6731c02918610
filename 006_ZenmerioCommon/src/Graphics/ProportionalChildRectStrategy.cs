/*
 * Same proportional placement as the arrange strategy, but on a parent rectangle: the nail
 * computation runs on the parent's size, and the result is then moved by the parent's location.
 */
using Zenmerio.Common.Graphics.Nailing;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	internal class ProportionalChildRectStrategy : ChildRectStrategy
	{
		public float OuterX { get; set; }
		public float OuterY { get; set; }
		public float InnerX { get; set; }
		public float InnerY { get; set; }

		public ProportionalChildRectStrategy(float outerX, float outerY, float innerX, float innerY)
		{
			OuterX = outerX;
			OuterY = outerY;
			InnerX = innerX;
			InnerY = innerY;
		}

		public ProportionalChildRectStrategy(float x, float y)
			: this(x, y, x, y)
		{
		}

		public override RectangleF GetChildRect(RectangleF parentRect, SizeF childSize)
		{
			var parentSize = parentRect.Size;
			var outerX = OuterX;
			var outerY = OuterY;
			var innerX = InnerX;
			var innerY = InnerY;

			var rect = parentSize.RectangleWithNail(childSize, outerX, outerY, innerX, innerY);
			// Example: with a parent at (10, 20), a rectangle computed at (5, 5) from sizes ends
			// at (15, 25).
			return rect.Plus(parentRect.Location);
		}
	}
}
