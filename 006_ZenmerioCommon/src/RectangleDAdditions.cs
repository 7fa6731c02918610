/*
 * Point-in-rectangle tests for RectangleD that use the tolerant comparisons of DoubleAdditions;
 * IsOnBoundary is derived from the difference between the loose and strict tests. ExitPoint
 * intersects a line with the lines through the four edges and keeps only the hits that lie on the
 * boundary. Of those, it picks the hit farthest along the line's unit tangent beyond Point1 and
 * reports which edge it is on.
 */
using System;
using System.Drawing;

namespace Zenmerio.Common
{
    public static class RectangleDAdditions
    {
        /// <summary>
        /// Points on an edge, or within the DoubleAdditions tolerance of one, count as contained.
        /// </summary>
        public static bool ApproximatelyContains(this RectangleD rect, PointD point)
        {
            var minX = rect.X;
            var maxX = rect.XMax;
            var minY = rect.Y;
            var maxY = rect.YMax;
            var x = point.X;
            var y = point.Y;
            var xSatisfies = DoubleAdditions.LessThanOrApproximatelyEqual(minX, x) && DoubleAdditions.LessThanOrApproximatelyEqual(x, maxX);
            var ySatisfies = DoubleAdditions.LessThanOrApproximatelyEqual(minY, y) && DoubleAdditions.LessThanOrApproximatelyEqual(y, maxY);
            return xSatisfies && ySatisfies;
        }

        /// <summary>
        /// Points on or near an edge fail this test, so only the interior passes.
        /// </summary>
        public static bool StrictlyContains(this RectangleD rect, PointD point)
        {
            var minX = rect.XMin;
            var maxX = rect.XMax;
            var minY = rect.YMin;
            var maxY = rect.YMax;
            var x = point.X;
            var y = point.Y;
            var xSatisfies = DoubleAdditions.LessThanAndNotApproximatelyEqual(minX, x) && DoubleAdditions.LessThanAndNotApproximatelyEqual(x, maxX);
            var ySatisfies = DoubleAdditions.LessThanAndNotApproximatelyEqual(minY, y) && DoubleAdditions.LessThanAndNotApproximatelyEqual(y, maxY);
            return xSatisfies && ySatisfies;
        }

        /// <summary>
        /// True for a point near or on an edge: it passes the loose test but fails the strict one.
        /// </summary>
        public static bool IsOnBoundary(this RectangleD rect, PointD point)
        {
            var approx = rect.ApproximatelyContains(point);
            var strict = rect.StrictlyContains(point);
            return approx && !(strict);
        }

        public static Tuple<PointD,RectangleEdge?> ExitPoint(this RectangleD rect, LineD line)
        {
			var xmin = rect.X;
			var xmax = rect.XMax;
			var ymin = rect.Y;
			var ymax = rect.YMax;

			// The left and right edge lines are hit by solving y at a fixed x; the bottom and top
			// edge lines are hit by solving x at a fixed y.
			var yAtXmin = line.YForX(xmin);
			var yAtXmax = line.YForX(xmax);
			var leftYOnLine = new PointD(xmin, yAtXmin);
			var rightYOnLine = new PointD(xmax, yAtXmax);

			var xAtYmin = line.XForY(ymin);
			var xAtYmax = line.XForY(ymax);
			var bottomXOnLine = new PointD(xAtYmin, ymin);
			var topXOnLine = new PointD(xAtYmax, ymax);

			// Hits that fall off the rectangle's boundary are dropped. A hit at a corner can pass
			// for two edges with equal projections, and the edge checked first keeps it because
			// the comparisons below use strict >.
			var leftYOnButNotOnRight = rect.IsOnBoundary(leftYOnLine);
			var rightYOnButNotOnRight = rect.IsOnBoundary(rightYOnLine);
			var bottomYOnButNotOnRight = rect.IsOnBoundary(bottomXOnLine);
			var topYOnButNotOnRight = rect.IsOnBoundary(topXOnLine);

            var unitTangentVector = line.UnitTangentVector;
            // Each hit's projection onto the unit tangent measures how far it lies along the
            // line's direction.
            var leftDotProduct = leftYOnLine * unitTangentVector;
            var rightDotProduct = rightYOnLine * unitTangentVector;
            var bottomDotProduct = bottomXOnLine * unitTangentVector;
            var topDotProduct = topXOnLine * unitTangentVector;

			var p1DotProduct = line.Point1 * unitTangentVector;
			// Starting from Point1's projection means only hits ahead of Point1 can be chosen; if
			// none qualifies, the result is PointD.NaN with a null edge.
			var maxDotProduct = p1DotProduct;
            RectangleEdge? returnedEdge = null;
			var retPoint = PointD.NaN;
			if (leftYOnButNotOnRight && leftDotProduct > maxDotProduct)
            {
				retPoint = leftYOnLine;
                maxDotProduct = leftDotProduct;
                returnedEdge = RectangleEdge.Left;
            }
            if (rightYOnButNotOnRight && rightDotProduct > maxDotProduct)
            {
                retPoint = rightYOnLine;
                maxDotProduct = rightDotProduct;
				returnedEdge = RectangleEdge.Right;
			}
			if (bottomYOnButNotOnRight && bottomDotProduct > maxDotProduct)
			{
                retPoint = bottomXOnLine;
				maxDotProduct = bottomDotProduct;
				returnedEdge = RectangleEdge.Bottom;
			}
			if (topYOnButNotOnRight && topDotProduct > maxDotProduct)
			{
                retPoint = topXOnLine;
				maxDotProduct = topDotProduct;
				returnedEdge = RectangleEdge.Top;
			}
			
			return new Tuple<PointD,RectangleEdge?>(retPoint, returnedEdge);
        }


        /// <summary>
        /// Only the width and height are converted; the location is dropped.
        /// </summary>
        public static SizeF SizeF(this RectangleD rect)
		{
			return SizeFAdditions.FromDoubles(rect.Width, rect.Height);
		}

    }
}
