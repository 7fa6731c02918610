/*
 * A mutable pair of doubles used both as a point and as a 2D vector. Multiplying two PointD values
 * gives their dot product, which VectorLength, Distance and their squared forms build on, and
 * scalar products accept a float or double on either side. Equality compares coordinates exactly,
 * and NaN on both axes marks an unset point.
 */
namespace Zenmerio.Common
{
	using System;

	public struct PointD
	{
		public double X;
		public double Y;

		public PointD(double x, double y)
		{
			X = x;
			Y = y;
		}

		public static PointD operator +(PointD p1, PointD p2)
		{
			var result = new PointD();
			result.X = p1.X + p2.X;
			result.Y = p1.Y + p2.Y;
			return result;
		}

		public override bool Equals(object obj) => obj is PointD && this == (PointD)obj;

		public System.Drawing.PointF ToPointF() => new System.Drawing.PointF((float)X, (float)Y);

		public static PointD operator *(PointD p, double scalar)
		{
			var result = new PointD();
			result.X = p.X * scalar;
			result.Y = p.Y * scalar;
			return result;
		}

		public override int GetHashCode() => X.GetHashCode() + Y.GetHashCode();

		public PointD Plus(PointD otherPoint) => this + otherPoint;

		public PointD Minus(PointD otherPoint) => this - otherPoint;

		public double Times(PointD otherPoint) => this * otherPoint;

		public PointD Times(double scalar)
		{
			double newX = this.X * scalar;
			double newY = this.Y * scalar;
			return new PointD(newX, newY);
		}

		public PointD Normalized()
		{
			double length = this.VectorLength();
			// A zero-length vector has no direction, so the zero vector is returned instead of
			// dividing by zero.
			if (length == 0)
				return new PointD(0, 0);
			else
				return this * (1.0 / length);
		}

		public static PointD operator *(PointD p, float scalar)
		{
			// Widens the float so the double overload does the work.
			double s = scalar;
			return p * s;
		}

		public static PointD operator *(float scalar, PointD p) => p * scalar;

		public static PointD operator *(double scalar, PointD p)
		{
			var result = new PointD();
			result.X = p.X * scalar;
			result.Y = p.Y * scalar;
			return result;
		}

		/// <summary>
		/// Dot product, not a component-wise product: (1,2)*(3,4) gives 3+8 = 11.
		/// </summary>
		public static double operator *(PointD p1, PointD p2) => p1.X * p2.X + p1.Y * p2.Y;

		public static bool operator ==(PointD p1, PointD p2) =>
			(p1.X == p2.X && p1.Y == p2.Y) ? true : false;

		public static bool operator !=(PointD p1, PointD p2) => !(p1 == p2);

		public static PointD operator -(PointD p1, PointD p2)
		{
			var result = new PointD();
			result.X = p1.X - p2.X;
			result.Y = p1.Y - p2.Y;
			return result;
		}

		public double VectorLength() => Math.Sqrt(this * this);

		public double VectorLengthSquared() => this * this;

		/// <summary>
		/// For (0,0) and (3,4) the difference is (-3,-4), its dot product with itself is 25, and
		/// the distance is 5.
		/// </summary>
		public static double Distance(PointD p1, PointD p2) => (p1 - p2).VectorLength();

		public static double DistanceSquared(PointD p1, PointD p2) => (p1 - p2).VectorLengthSquared();

		public override string ToString() => "PointD " + X.ToString() + " " + Y.ToString();

		public bool IsGeometricPoint =>
			DoubleAdditions.IsFinite(X) && DoubleAdditions.IsFinite(Y);

		public static PointD NaN => new PointD(double.NaN, double.NaN);

		/// <summary>
		/// A point with only one NaN coordinate does not count as NaN here.
		/// </summary>
		public bool IsNaN => (double.IsNaN(X) && double.IsNaN(Y)) ? true : false;
	}
}
