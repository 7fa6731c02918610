/*
 * Strategies for placing a text label next to a line segment. LineLabelVectorFromCenter starts
 * with a label-sized rect centred on the segment's midpoint. It then moves the rect off the line
 * in a direction computed per segment: the unit normal for Left, and its reverse for Right.
 */
using System;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common.Graphics
{

	public abstract class LineLabelLocation : ModelObject, ILineLabelLocation
	{
		public abstract System.Drawing.RectangleF GetLabelRect(LineF lineSegment, System.Drawing.SizeF labelSize);

	}

	public static class LineLabelLocations
	{
		public static LineLabelLocation Left { get; } = new LineLabelVectorFromCenter((line) => line.UnitNormalVector);
		public static LineLabelLocation Right { get; } = new LineLabelVectorFromCenter((line) => line.UnitNormalVector.Times(-1));

	}
	public class LineLabelVectorFromCenter : LineLabelLocation
	{
		public LineLabelVectorFromCenter(Func<LineF, System.Drawing.PointF> vectorGetter)
		{
			VectorGetter = vectorGetter;
		}

		public Func<LineF, System.Drawing.PointF> VectorGetter { get; set; }

		public override System.Drawing.RectangleF GetLabelRect(LineF lineSegment, System.Drawing.SizeF labelSize)
		{
			// Midpoint as the average of the endpoints, so (0,0) and (10,4) give (5,2).
			var center = lineSegment.Point1.Plus(lineSegment.Point2).Times(0.5f);
			var offDirection = VectorGetter(lineSegment);
			var labelRect = RectangleFAdditions.FromCenterAndSize(center, labelSize);
			return lineSegment.TranslateRectToAvoidLine(labelRect, offDirection);
		}
	}

}
