using System;
using System.Drawing;

namespace Zenmerio.Common
{
	public static class PointFAdditions
	{
		/// <summary>
		/// The unset marker: both coordinates NaN.
		/// </summary>
		public static PointF NaN { get; } = new PointF(float.NaN, float.NaN);

		public static bool IsNaN(this PointF point)
		{
			return float.IsNaN(point.X) || float.IsNaN(point.Y);
		}

		public static PointF Plus(this PointF point, PointF other)
		{
			return new PointF(point.X + other.X, point.Y + other.Y);
		}

		public static PointF Minus(this PointF point, PointF other)
		{
			return new PointF(point.X - other.X, point.Y - other.Y);
		}

		/// <summary>
		/// Every point moved by minus offset, e.g. into a child's coordinates.
		/// </summary>
		public static System.Collections.Generic.IEnumerable<PointF> Minus(this System.Collections.Generic.IEnumerable<PointF> points, PointF offset)
		{
			foreach (var point in points)
			{
				yield return point.Minus(offset);
			}
		}

		public static PointF MultiplyAndRound(this PointF point, float factor)
		{
			return new PointF(point.X.MultiplyAndRound(factor), point.Y.MultiplyAndRound(factor));
		}

		public static PointF Times(this PointF point, float factor)
		{
			return new PointF(point.X * factor, point.Y * factor);
		}

		/// <summary>
		/// The dot product.
		/// </summary>
		public static float Times(this PointF point, PointF other)
		{
			return point.X * other.X + point.Y * other.Y;
		}

		public static bool EqualsPoint(this PointF point, PointF other)
		{
			return point.X == other.X && point.Y == other.Y;
		}

		/// <summary>
		/// The same direction with length 1; the zero vector gives NaN.
		/// </summary>
		public static PointF Normalized(this PointF point)
		{
			return point.Times(1 / point.Length());
		}

		public static PointF Rotate(this PointF point, double counterclockwiseRadians)
		{
			var cos = Math.Cos(counterclockwiseRadians);
			var sin = Math.Sin(counterclockwiseRadians);
			return new PointF((float)(point.X * cos - point.Y * sin), (float)(point.X * sin + point.Y * cos));
		}

		public static float Length(this PointF point)
		{
			return (float)Math.Sqrt(point.X * point.X + point.Y * point.Y);
		}

		public static float Distance(this PointF point, PointF other)
		{
			return point.Minus(other).Length();
		}
	}
}
