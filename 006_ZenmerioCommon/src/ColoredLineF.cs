/*
 * Attaches a System.Drawing color to a line segment; each constructor sets the LineF points
 * through the matching base constructor, then stores the color.
 */
using System.Drawing;

namespace Zenmerio.Common
{
	public class ColoredLineF : LineF
	{
		public Color Color { get; set; }

		public ColoredLineF (
			LineF line, Color color
		) : base (line)
		{
			this.Color = color;
		}

		public ColoredLineF (
			PointF p, PointF q, Color color
		) : base (p, q)
		{
			this.Color = color;
		}

		public ColoredLineF (
			float x1, float y1, float x2, float y2,
			Color color
		) : base (x1, y1, x2, y2)
		{
			this.Color = color;
		}
	}
}
