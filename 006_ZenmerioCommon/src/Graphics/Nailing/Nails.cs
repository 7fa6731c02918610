/*
 * Preset nails for common layouts. Each preset gives a parent proportion, a child proportion and a
 * font-relative offset.
 */
using Drawing = System.Drawing;

namespace Zenmerio.Common.Graphics.Nailing
{
	public static class Nails
	{
		public static Nail FromPoints(Drawing.PointF parent, Drawing.PointF child, Drawing.PointF fontDelta)
		{
			return new Nail(parent, child, fontDelta);
		}

		public static Nail FromFloats (float parentX, float parentY, float childX, float childY, float fontDx, float fontDy)
		{
			Drawing.PointF parent = new Drawing.PointF(parentX, parentY);
			Drawing.PointF child = new Drawing.PointF(childX, childY);
			Drawing.PointF font = new Drawing.PointF(fontDx, fontDy);
			return new Nail(parent, child, font);
		}

		/// <summary>
		/// The child's point (0, 1) is placed at the parent's point (1, 0.5), at the parent's right
		/// edge and halfway down its height.
		/// </summary>
		public static Nail Superscript { get; } = FromFloats(1, .5f, 0, 1, 0, 0);
		public static Nail Subscript { get; } = FromFloats(1, .8f, 0, .2f, 0, 0);

		/// <summary>
		/// Denominator and Numerator both center horizontally on 0.5 and then shift by -0.05 and
		/// -0.15 of the parent's font size.
		/// </summary>
		public static Nail Denominator { get; } = FromFloats(.5f, 0, .5f, 0, 0, -.05f);

		public static Nail RootContentMeasure { get; } = FromFloats(1, 0, 0, 1, 0, 0);
		public static Nail RootContentArrange { get; } =FromFloats(1,1,1,1,0,0);


		public static Nail Numerator { get; } = FromFloats(.5f, 1, .5f, 1, 0, -.15f);
	}
}
