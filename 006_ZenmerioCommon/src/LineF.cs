/*
 * Float line through two PointF values, with bounding boxes, tangent and normal vectors, distance,
 * and placing a rectangle so it clears the line. Unlike LineD, a zero-length line makes the
 * tangent throw ArithmeticException, which reaches every method that uses the tangent or normal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common
{
	public class LineF : IWrappingRectangle
	{
		public PointF Point1 { get; set; }

		public PointF Point2 { get; set; }

		/// <summary>
		/// PointF is a struct, so the copy shares no state with otherLine.
		/// </summary>
		public LineF (LineF otherLine)
		{
			Point1 = otherLine.Point1;
			Point2 = otherLine.Point2;
		}

		public LineF (
			PointF p,
			PointF q
		)
		{
			this.Point1 = p;
			this.Point2 = q;
		}

		public LineF (
			float x1,
			float y1,
			float x2,
			float y2
		) : this (new PointF (x1, y1), new PointF (x2, y2))
		{
		}

		public float XMin { get { return Math.Min (Point1.X, Point2.X); } }
		public float YMin { get { return Math.Min (Point1.Y, Point2.Y); } }
		public float XMax { get { return Math.Max (Point1.X, Point2.X); } }
		public float YMax { get { return Math.Max (Point1.Y, Point2.Y); } }
		public float XMid { get { return (Point1.X + Point2.X) / 2; } }
		public float YMid { get { return (Point1.Y + Point2.Y) / 2; } }

		public bool IsInside (RectangleF rect)
		{
			return rect.Contains (Point1) && rect.Contains (Point2);
		}

		/// <summary>
		/// A vertical or horizontal line gives zero width or height, and a NaN endpoint gives the
		/// NaN rectangle.
		/// </summary>
		public RectangleF WrappingRectangle {
			get {
				PointF p = this.Point1;
				PointF q = this.Point2;
				if (p.IsNaN () || q.IsNaN ()) {
					return RectangleFAdditions.NaN;
				}
				var p1 = p.X;
				var q1 = q.X;
				var p2 = p.Y;
				var q2 = q.Y;

				var minX = FloatAdditions.Min (p1, q1);
				var maxX = FloatAdditions.Max (p1, q1);
				var minY = FloatAdditions.Min (p2, q2);
				var maxY = FloatAdditions.Max (p2, q2);
				var width = maxX - minX;
				var height = maxY - minY;
				return new RectangleF (minX, minY, width, height);
			}
		}


		public LineF Plus (PointF delta)
		{
			// Note: Doesn't affect this line, but returns a cloned and translated
			// representation
			var a = this.Point1;
			var b = this.Point2;
			return new LineF (a.Plus (delta), b.Plus (delta));
		}

		public void Move (PointF delta)
		{
			var p1 = this.Point1.Plus (delta);
			var p2 = this.Point2.Plus (delta);
			this.Point1 = p1;
			this.Point2 = p2;
		}

		public void Move (float dx, float dy)
		{
			Move (new PointF (dx, dy));
		}

		public PointF UnitTangentVector {
			get {
				PointF deltaPQ = Point2.Minus (Point1);
				if (deltaPQ.EqualsPoint (default (PointF))) {
					throw new ArithmeticException ();
				}
				return deltaPQ.Normalized ();
			}
		}

		/// <summary>
		/// Quarter turn (ty, -tx) of the tangent; TranslateRectToAvoidLine and
		/// IntersectsInteriorOfRect use the opposite turn (-ty, tx), which only flips the sign of
		/// offsets.
		/// </summary>
		public PointF UnitNormalVector {
			get {
				PointF tangent = UnitTangentVector;
				return new PointF (tangent.Y, -1 * tangent.X);
			}
		}

		public float DistanceFrom (PointF point)
		{
			PointF normal = UnitNormalVector;
			var f = Math.Abs (Point1.Times (normal) - point.Times (normal));
			return f;
		}

		/// <summary>
		/// Slides inputRect along translationDirectionVector until it lies wholly on one side of
		/// the infinite line, with its farthest crossing corner landing on the line.
		/// </summary>
		public RectangleF TranslateRectToAvoidLine (
			RectangleF inputRect,
			PointF translationDirectionVector
		)
		{
			PointF tangen = UnitTangentVector;
			PointF vec = translationDirectionVector.Normalized ();

			// A 0.99 bound on the cosine means within about 8 degrees of the line direction.
			if (Math.Abs (vec.Times (tangen)) > 0.99f) {
				// vec is (roughly) parallel to the tangent line; no translation is
				// possible
				return RectangleFAdditions.NaN;
			}

			PointF normal = new PointF (-tangen.Y, tangen.X);
			var factorNormalToVec = vec.Times (normal);
			var offSetSide = Point1.Times (normal);

			var inputRectCorners = inputRect.Corners ();

			var cornerDist = new List<float> ();

			foreach (var corner in inputRectCorners) {
				cornerDist.Add (corner.Times (normal));
			}

			float smallestD = 0;
			float biggestD = 0;

			// biggestD ends as the largest positive signed corner offset and smallestD as the
			// magnitude of the most negative one, both floored at 0.
			foreach (float cornerDistF in cornerDist) {
				var p = cornerDistF - offSetSide;
				if (biggestD < p) {
					biggestD = p;
				}
				if (smallestD < -p) {
					smallestD = -p;
				}
			}

			if (smallestD == 0 || biggestD == 0) {
				// The entire rectangle is already on one side of the line. There
				// is no need to translate the rect, so we return the initial rect.
				return inputRect;
			}

			float desiredDistanceNormalToLine;
			// Dividing by the normal component of vec turns a normal distance into travel along
			// vec. Example: line (0,0)-(10,0), rect y -1..3, vec (0,1): biggestD 3, smallestD 1,
			// factor 1, so the rect moves by (0,1) to y 0..4.
			if (factorNormalToVec < 0) {
				desiredDistanceNormalToLine = -biggestD / factorNormalToVec;
			} else {
				desiredDistanceNormalToLine = smallestD / factorNormalToVec;
			}
			var deltaTranslate = vec.Times (desiredDistanceNormalToLine);

			var translated = inputRect.Plus (deltaTranslate);
			return translated;
		}

		/// <summary>
		/// True once corners fall strictly on both sides of the infinite line; corners exactly on
		/// it count for neither side, so a rect that only touches the line returns false.
		/// </summary>
		public bool IntersectsInteriorOfRect (
			RectangleF rect
		)
		{
			PointF tangent = UnitTangentVector;
			PointF normal = new PointF (-tangent.Y, tangent.X);
			var normalOffSetOfSelf = Point1.Times (normal);
			IEnumerable<PointF> corners = rect.Corners ();
			bool hasPositiveOffSet = false;
			bool hasNegativeOffSet = false;
			foreach (var corner in corners) {
				float offSetOfCorner = corner.Times (normal) - normalOffSetOfSelf;
				if (offSetOfCorner < 0) {
					hasPositiveOffSet = true;
				} else if (offSetOfCorner > 0) {
					hasNegativeOffSet = true;
				}
				if (hasPositiveOffSet && hasNegativeOffSet) {
					return true;
				}
			}
			return false;
		}
	}
}
