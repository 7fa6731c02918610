/*
 * Extension methods doing componentwise integer arithmetic on System.Drawing.Point, treating X as
 * a grid column and Y as a grid row.
 */
using System.Drawing;

namespace Zenmerio.Common.Maths
{
    public static class PointAdditions
    {
        /// <summary>
        /// Adds X and Y separately, as Minus subtracts them; (1, 2) plus (3, 4) is (4, 6).
        /// </summary>
        public static Point Plus(this Point point1, Point point2)
        {
            var x1 = point1.X;
            var x2 = point2.X;
            var y1 = point1.Y;
            var y2 = point2.Y;

            var toReturn = new Point(x1+x2,y1+y2);
            return toReturn;
        }

        public static Point Minus(this Point point1, Point point2)
        {
            var x1 = point1.X;
            var x2 = point2.X;
            var y1 = point1.Y;
            var y2 = point2.Y;

            var toReturn = new Point(x1-x2,y1-y2);
            return toReturn;
        }

        /// <summary>
        /// Scales both coordinates by the same integer, so (2, -3) times 4 gives (8, -12).
        /// </summary>
        public static Point Times(this Point point, int scalar)
        {
            var x0 = point.X;
            var y0 = point.Y;

            var x1 = x0*scalar;
            var y1 = y0*scalar;

            var toReturn = new Point(x1,y1);
            return toReturn;
        }

        /// <summary>
        /// GetColumn, GetRow and FromColumnAndRow map column to X and row to Y, so
        /// FromColumnAndRow(c, r).GetRow() is r.
        /// </summary>
        public static int GetColumn(this Point point)
        {
            var iColumn = point.X;
            return iColumn;
        }

        public static int GetRow(this Point point)
        {
            var iRow = point.Y;
            return iRow;
        }

        public static Point FromColumnAndRow(int iColumn, int iRow)
        {
            var toReturn = new Point(iColumn, iRow);
            return toReturn;
        }
    }
}
