/*
 * Maps lines and rectangles from math space onto the screen through GraphInfo's point converters,
 * and snaps math x values to a grid whose step comes from a pixel tolerance.
 */
using Zenmerio.Common;
using System;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Maths {
    static class GraphInfoLineAdditions {
        public static LineF ToScreen(this GraphInfo info, LineD coordLine) {
            var pt1 = coordLine.Point1;
            var pt2 = coordLine.Point2;
            var screenPt1 = info.ToScreen(pt1);
            var screenPt2 = info.ToScreen(pt2);
            return new LineF(screenPt1, screenPt2);
        }

        public static Tuple<PointD, RectangleEdge?> LineExitsScreenPoint(this GraphInfo info, LineD coordLine) {
            return (info.CoordSpaceFrame).ExitPoint(coordLine);
        }

        /// <summary>
        /// Maps Location and OppositeCorner separately and rebuilds the rectangle from the two
        /// screen points, so it no longer depends on which corner ends up on top after the Y flip.
        /// </summary>
        public static RectangleF ToScreen(this GraphInfo info, RectangleD mathRect) {
            var topLeft = mathRect.Location;
            var bottomRight = mathRect.OppositeCorner;
            var topLeftScreen = info.ToScreen(topLeft);
            var bottomRightScreen = info.ToScreen(bottomRight);
            return RectangleFAdditions.FromPoints(topLeftScreen, bottomRightScreen);
        }

        /// <summary>
        /// Converts the pixel tolerance into math units, then asks Min125OutputSatisfying for a
        /// value that is strictly larger than that.
        /// </summary>
        public static double SnapDX(this GraphInfo info, float pixelsSlop) {
            double dx = info.ToMathDX(pixelsSlop);
            double snapDx = GraphAndPlotStatics.Min125OutputSatisfying(xx => xx > dx);
            return snapDx;
        }

        public static double SnapX(this GraphInfo info, double x, float pixelsSlop) {
            double snapDX = info.SnapDX(pixelsSlop: pixelsSlop);
            // Rounds to the nearest multiple of the step: step 0.5 and x 1.3 give 2.6, which
            // rounds to 3, so the result is 1.5.
            double b = DoubleAdditions.RoundToInt(x / snapDX);
            return snapDX * b;
        }

    }
}
