/*
 * Line through two double-precision points, giving its extents, the coordinate on the line at a
 * given x or y, translation, unit tangent and normal, and perpendicular distance. Degenerate or
 * axis-parallel cases return NaN values rather than throwing.
 */
using Zenmerio.Common.Maths;
using System;
using System.Linq;

namespace Zenmerio.Common
{
	public class LineD
	{
		public PointD Point1 { get; set; }

		public PointD Point2 { get; set; }

		public LineD (
			PointD p,
			PointD q
		)
		{
			this.Point1 = p;
			this.Point2 = q;
		}

		public LineD (
			double x1,
			double y1,
			double x2,
			double y2
		) : this (
			new PointD (x1, y1),
			new PointD (x2, y2)
		)
		{
		}

		public double XMin { get { return Math.Min (Point1.X, Point2.X); } }
		public double YMin { get { return Math.Min (Point1.Y, Point2.Y); } }
		public double XMax { get { return Math.Max (Point1.X, Point2.X); } }
		public double YMax { get { return Math.Max (Point1.Y, Point2.Y); } }


		/// <summary>
		/// True only when both points are geometric points and differ, so a zero-length line fails.
		/// </summary>
		bool IsGeometricLine {
			get {
				PointD p = this.Point1;
				PointD q = this.Point2;
				var check1 = p.IsGeometricPoint;
				var check2 = q.IsGeometricPoint;
				var check3 = p != q;
				var check = check1 && check2 && check3;
				return check;
			}
		}

		/// <summary>
		/// Requires equal X and distinct finite Y values; IsHorizontal mirrors this with the axes
		/// swapped.
		/// </summary>
		public bool IsVertical {
			get {
				if (Point1.X == Point2.X) {
					var y1 = Point1.Y;
					var y2 = Point2.Y;
					if (y1 != y2 && y1.IsFinite () && y2.IsFinite ()) {
						return true;
					}
				}
				return false;
			}
		}

		public bool IsHorizontal {
			get {
				if (Point1.Y == Point2.Y) {
					var x1 = Point1.X;
					var x2 = Point2.X;
					if (x1 != x2 && x1.IsFinite () && x2.IsFinite ()) {
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// NaN for vertical or degenerate lines, where the slope would divide by zero. Example:
		/// through (0,1) and (2,5) the slope is 2, so YForX(3) = 3 * 2 + 1 = 7.
		/// </summary>
		public double YForX (double x)
		{
			var isGeometricLine = IsGeometricLine;
			if (IsVertical || !isGeometricLine) {
				return double.NaN;
			}

			// p + deltaX * (deltaY/deltaX) = q
			// deltaY = deltaX*(deltaY/deltaX)

			PointD p = this.Point1;
			PointD deltaPQ = this.Point2 - p;
			double slopeFactor = deltaPQ.Y / deltaPQ.X;
			return (x - p.X) * slopeFactor + p.Y;
		}

		public double XForY (double y)
		{
			var isGeometricLine = IsGeometricLine;
			if (IsHorizontal || !isGeometricLine) {
				return double.NaN;
			}

			PointD p = Point1;
			PointD deltaPQ = Point2 - p;
			double slopeFactor = deltaPQ.X / (deltaPQ.Y);
			var y0 = y - p.Y;
			var x0 = p.X;
			return y0 * slopeFactor + x0;
		}


		// Note: Doesn't affect this line, but returns a cloned and translated representation
		public LineD Plus (PointD delta)
		{
			PointD a = this.Point1;
			PointD b = this.Point2;
			return new LineD (a.Plus (delta), b.Plus (delta));
		}

		/// <summary>
		/// Unlike Plus, this mutates the line by replacing both points.
		/// </summary>
		public void Move (PointD delta)
		{
			var p1 = this.Point1.Plus (delta);
			var p2 = this.Point2.Plus (delta);
			this.Point1 = p1;
			this.Point2 = p2;
		}

		public void Move (double dx, double dy)
		{
			Move (new PointD (dx, dy));
		}

		public PointD UnitTangentVector {
			get {
				PointD deltaPQ = Point2.Minus (Point1);
				if (deltaPQ.IsZero ()) {
					return PointD.NaN;
				}
				return deltaPQ.Normalized ();
			}
		}

		/// <summary>
		/// Quarter turn of the tangent: (tx, ty) becomes (ty, -tx).
		/// </summary>
		public PointD UnitNormalVector {
			get {
				PointD tangent = UnitTangentVector;
				return new PointD (tangent.Y, -1 * tangent.X);
			}
		}

		/// <summary>
		/// Distance to the infinite line, not the segment: the difference between the point's and
		/// Point1's projections on the unit normal. Example: line (0,0)-(1,0) has normal (0,-1), so
		/// point (5,3) gives |-3 - 0| = 3.
		/// </summary>
		public double DistanceFrom (PointD point)
		{
			PointD normal = UnitNormalVector;
			var offSet = this.Point1.Times (normal);
			var f = Math.Abs (point.Times (normal) - offSet);
			return f;
		}

	}
}
