/*
 * Names the four edges of a rectangle and gives each a unit tangent and an outward unit normal as
 * PointD.
 */
using System;

namespace Zenmerio.Common.Maths
{
    public enum RectangleEdge
    {
        Left=0,
        Top,
        Right,
        Bottom,
    }

    public static class RectangleEdgeAdditions
    {
        public static PointD TangentVectorCounterclockwise(this RectangleEdge This)
        {
            switch (This)
            {
                case RectangleEdge.Left:
                    return new PointD(0, 1);
                case RectangleEdge.Top:
                    return new PointD(-1, 0);
                case RectangleEdge.Right:
                    return new PointD(0, -1);
                case RectangleEdge.Bottom:
                    return new PointD(1, 0);
            }
            // Reached only for values outside the four named members, such as a cast int.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Rotates the tangent (x, y) to (-y, x), giving Left (-1, 0), Top (0, -1), Right (1, 0)
        /// and Bottom (0, 1), which point outwards when y grows downwards.
        /// </summary>
        public static PointD NormalVectorPointingOutwards(this RectangleEdge This)
        {
            var vectorTangentCounterclockwise = This.TangentVectorCounterclockwise();

            var vectorOutwardsNormal = new PointD(
                - vectorTangentCounterclockwise.Y,
                vectorTangentCounterclockwise.X);

            return vectorOutwardsNormal;
        }
    }
}
