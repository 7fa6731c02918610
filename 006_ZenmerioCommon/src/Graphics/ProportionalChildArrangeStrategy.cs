/*
 * Places a child by proportional nail values passed to RectangleWithNail on sizes alone. The
 * two-argument constructor uses the same pair for both outer and inner values.
 */
using Zenmerio.Common.Graphics.Nailing;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	internal class ProportionalChildArrangeStrategy : ChildArrangeStrategy
	{
		public float OuterX { get; set; }
		public float OuterY { get; set; }
		public float InnerX { get; set; }
		public float InnerY { get; set; }

		public ProportionalChildArrangeStrategy(float outerX, float outerY, float innerX, float innerY)
		{
			OuterX = outerX;
			OuterY = outerY;
			InnerX = innerX;
			InnerY = innerY;
		}

		public ProportionalChildArrangeStrategy(float x, float y)
			: this(x, y, x, y)
		{
		}

		protected override RectangleF GetChildRect(SizeF resolvedParentSize, SizeF resolvedChildSize)
		{
			var outerX = OuterX;
			var outerY = OuterY;
			var innerX = InnerX;
			var innerY = InnerY;
			// Computed from sizes only, so no parent location is added to the result.
			var rect = resolvedParentSize.RectangleWithNail(resolvedChildSize, outerX, outerY, innerX, innerY);
			return rect;
		}
	}
}
