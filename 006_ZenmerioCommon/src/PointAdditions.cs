/*
 * Integer Point helpers: component-wise addition, subtraction and scaling, plus a grid view where
 * X is the column and Y the row.
 */
using System.Drawing;

namespace Zenmerio.Common
{
	public static class PointAdditions
	{
		public static Point Plus (this Point point1, Point point2)
		{
			var x1 = point1.X;
			var x2 = point2.X;
			var y1 = point1.Y;
			var y2 = point2.Y;
			return new Point (x1 + x2, y1 + y2);
		}

		public static Point Minus (this Point point1, Point point2)
		{
			var x1 = point1.X;
			var x2 = point2.X;
			var y1 = point1.Y;
			var y2 = point2.Y;
			return new Point (x1 - x2, y1 - y2);
		}

		/// <summary>
		/// Int multiplication here wraps on overflow unless compiled in a checked context.
		/// </summary>
		public static Point Times (
			this Point point,
			int scalar
		)
		{
			var x = point.X;
			var y = point.Y;
			var x0 = x * scalar;
			var y0 = y * scalar;
			return new Point (x0, y0);
		}

		public static int GetColumn (this Point point)
		{
			return point.X;
		}

		public static int GetRow (this Point point)
		{
			return point.Y;
		}

		/// <summary>
		/// Column comes first, matching X; Transpose swaps the two, turning (column, row) into
		/// (row, column).
		/// </summary>
		public static Point FromColumnAndRow (
			int iColumn, int iRow)
		{
			return new Point (iColumn, iRow);
		}

		public static Point Transpose (this Point point)
		{
			return new Point (point.Y, point.X);
		}
	}
}
