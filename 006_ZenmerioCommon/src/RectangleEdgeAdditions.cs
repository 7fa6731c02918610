/*
 * Maps each RectangleEdge to a fixed unit tangent vector and derives a normal by turning that
 * tangent a quarter turn; any other enum value throws ArgumentOutOfRangeException.
 */
using System;

namespace Zenmerio.Common
{
    public static class RectangleEdgeAdditions
    {
        public static PointD TangentVectorCounterclockwise(this RectangleEdge This)
        {
            switch(This)
            {
                case RectangleEdge.Left:
                    return new PointD(0, 1);
                case RectangleEdge.Top:
                    return new PointD(-1, 0);
                case RectangleEdge.Right:
                    return new PointD(0, -1);
                case RectangleEdge.Bottom:
                    return new PointD(1, 0);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static PointD NormalVectorPointingOutwards(this RectangleEdge This)
        {
            var tangentVector = This.TangentVectorCounterclockwise();
            // (x, y) becomes (-y, x): Left's (0,1) gives (-1,0), Right's (0,-1) gives (1,0), Top's
            // (-1,0) gives (0,-1), and Bottom's (1,0) gives (0,1).
            return new PointD(-tangentVector.Y, tangentVector.X);
        }
    }
}
