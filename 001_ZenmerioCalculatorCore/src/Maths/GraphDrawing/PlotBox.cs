/*
 * Traces the curve f(x, y) = 0 across a rectangle by marching squares. LookForPlotPoints lays an
 * equally spaced grid. CalculatePlot classifies each cell by which corners are positive and adds
 * to PlotPaths a segment between edge crossings found by bisection. Cells it cannot settle, either
 * a diagonal sign pattern or NaN corners of both signs, are refined once into a 4 by 4 sub-grid by
 * TrySubdivideBox. PlotPaths, SubdivisionsChecked and the refined-cell bits persist between calls,
 * so a call without a larger subdivision count does nothing. ClearCache empties the paths and
 * bits, and Reset also zeroes the count so the next call recomputes. The exit flags report which
 * grid borders the curve reaches.
 */
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    public class PlotBox : IClearCache
    {
        /// <summary>
        /// A refined cell is split into 4 by 4 sub-cells, built from 5 equally spaced values per
        /// axis.
        /// </summary>
        private const int _NPiecesForSubdivision = 4;
        /// <summary>
        /// One bit per refined cell, indexed iX + SubdivisionsChecked * iY. A set bit stops the same cell being
        /// refined twice until ClearCache resets it.
        /// </summary>
        private BitArray _BoxesResubdivided;
        /// <summary>
        /// Sets the search depth passed to every bisection.
        /// </summary>
        private const int _RootSearchDepth = 100;

        public PathAccumulator PlotPaths { get; set; }

        public PathAccumulator GetOrCreatePlotPaths()
        {
            if (PlotPaths == null)
                PlotPaths = new PathAccumulator();
            return PlotPaths;
        }

        public int SubdivisionsChecked { get; set; }

        /// <summary>
        /// The array starts with 16 bits and TrySubdivideBox lengthens it to fit larger indexes;
        /// passing false never creates it.
        /// </summary>
        public BitArray BoxesResubdivided(bool createIfNull)
        {
            if (createIfNull && _BoxesResubdivided == null)
                _BoxesResubdivided = new BitArray(16);
            return _BoxesResubdivided;
        }

        public void ClearCache()
        {
            var p = PlotPaths;
            if (p != null)
                p.Clear();
            var b = BoxesResubdivided(false);
            if (b != null)
                b.SetAll(false);
        }

        public void Reset()
        {
            ClearCache();
            SubdivisionsChecked = 0;
        }

        /// <summary>
        /// Finds by bisection, from the known end values, the x between x0 and x1 where f(x, y) =
        /// 0. A NaN result makes the calling Draw method skip its segment.
        /// </summary>
        public static double XCoordinateOfZeroOnHorizontalLineSegment(Func<double, double, double> f, bool knownToBeContinuous, double y, double x0, double x1, double fX0Y, double fX1Y)
        {
            var x0y0 = new Func<double, double>((xInput) => { return f(xInput, y); });
            var xZero = NumericalMath.RootOfFunctionViaBisection(x0y0, knownToBeContinuous, x0, x1, fX0Y, fX1Y, _RootSearchDepth);
            if (double.IsNaN(xZero))
                xZero = NumericalMath.RootOfFunctionViaBisection(x0y0, knownToBeContinuous, x0, x1, fX0Y, fX1Y, _RootSearchDepth);
            return xZero;
        }

        void DrawEdge(double x1, double y1, double x2, double y2)
        {
            var p = GetOrCreatePlotPaths();
            var p1 = new PointD(x1, y1);
            var p2 = new PointD(x2, y2);
            p.AddLineSegment(p1, p2);
        }

        public static double YCoordinateOfZeroOnVerticalLineSegment(Func<double, double, double> f, bool knownToBeContinuous, double x, double y0, double y1, double fXY0, double fXY1)
        {
            var x0y0 = new Func<double, double>((yInput) => { return f(x, yInput); });
            var yZero = NumericalMath.RootOfFunctionViaBisection(x0y0, knownToBeContinuous, y0, y1, fXY0, fXY1, _RootSearchDepth);
            if (double.IsNaN(yZero))
                yZero = NumericalMath.RootOfFunctionViaBisection(x0y0, knownToBeContinuous, y0, y1, fXY0, fXY1, _RootSearchDepth);
            return yZero;
        }

        /// <summary>
        /// Draws the segment that cuts off corner (xV, yV), whose sign differs from the other three
        /// corners. One end lies on the edge y = yV between xE and xV, the other on the edge x = xV
        /// between yE and yV; fX, fVert and fY are f at (xE, yV), the corner and (xV, yE).
        /// </summary>
        void DrawCorner(Func<double, double, double> f, bool knownToBeContinuous, double xE, double xV, double yV, double yE, double fX, double fVert, double fY)
        {
            var xZero = XCoordinateOfZeroOnHorizontalLineSegment(f, knownToBeContinuous, yV, xE, xV, fX, fVert);
            var yZero = YCoordinateOfZeroOnVerticalLineSegment(f, knownToBeContinuous, xV, yE, yV, fY, fVert);
            var x1 = xV;
            var y1 = yV;
            if (!double.IsNaN(yZero) && !double.IsNaN(xZero))
                DrawEdge(x1, yZero, xZero, y1);
        }

        /// <summary>
        /// Here parameter fij holds f at (x_j, y_i), which is why CalculatePlot passes f10 and f01
        /// in swapped order. The curve crosses both edges x = x0 and x = x1.
        /// </summary>
        void DrawAcrossHorizontal(Func<double, double, double> f, bool knownToBeContinuous, double x0, double x1, double y0, double y1, double f00, double f01, double f10, double f11)
        {
            var yZero0 = YCoordinateOfZeroOnVerticalLineSegment(f, knownToBeContinuous, x0, y0, y1, f00, f10);
            var yZero1 = YCoordinateOfZeroOnVerticalLineSegment(f, knownToBeContinuous, x1, y0, y1, f01, f11);
            if (!(double.IsNaN(yZero0) || double.IsNaN(yZero1)))
                DrawEdge(x0, yZero0, x1, yZero1);
        }

        /// <summary>
        /// Takes the same argument order as DrawAcrossHorizontal; here the curve crosses the edges
        /// y = y0 and y = y1.
        /// </summary>
        void DrawAcrossVertical(Func<double, double, double> f, bool knownToBeContinuous, double x0, double x1, double y0, double y1, double f00, double f01, double f10, double f11)
        {
            var xZero0 = XCoordinateOfZeroOnHorizontalLineSegment(f, knownToBeContinuous, y0, x0, x1, f00, f01);
            var xZero1 = XCoordinateOfZeroOnHorizontalLineSegment(f, knownToBeContinuous, y1, x0, x1, f10, f11);
            if (!double.IsNaN(xZero0) && !double.IsNaN(xZero1))
                DrawEdge(xZero0, y0, xZero1, y1);
        }

        /// <summary>
        /// Zero counts as not positive, so a corner lying exactly on the curve does not by itself
        /// produce a sign change.
        /// </summary>
        private static int HasPositiveSign(double x)
        {
            return (x > 0) ? (1) : (0);
        }

        void CalculatePlot(Func<double, double, double> f, bool knownToBeContinuous, List<double> xValues, List<double> yValues, bool canSubdivideFurther, out bool exitXMin, out bool exitYMin, out bool exitXMax, out bool exitYMax)
        {
            int nX = xValues.Count;
            int nY = yValues.Count;
            exitXMin = exitXMax = exitYMin = exitYMax = false;
            for (int i = 0; i < nX - 1; i++)
            {
                var x0 = xValues[i];
                var x1 = xValues[i + 1];
                for (int j = 0; j < nY - 1; j++)
                {
                    var y0 = yValues[j];
                    var y1 = yValues[j + 1];
                    var f00 = f(x0, y0);
                    var f01 = f(x0, y1);
                    var f10 = f(x1, y0);
                    var f11 = f(x1, y1);
                    bool trySubdivide = false;
                    if (double.IsNaN(f00) || double.IsNaN(f01) || double.IsNaN(f10) || double.IsNaN(f11))
                    {
                        // Comparisons with NaN are false, so only defined corners count here, with
                        // zero counted as positive. The cell draws nothing at this level and is
                        // refined only if those corners hold both signs.
                        bool somePossiblyPositive = (f00 >= 0 || f01 >= 0 || f10 >= 0 || f11 >= 0);
                        bool somePossiblyNegative = (f00 < 0 || f01 < 0 || f10 < 0 || f11 < 0);
                        if (canSubdivideFurther && somePossiblyPositive && somePossiblyNegative)
                            trySubdivide = true;
                    }
                    else
                    {
                        int s00 = HasPositiveSign(f00);
                        int s01 = HasPositiveSign(f01);
                        int s10 = HasPositiveSign(f10);
                        int s11 = HasPositiveSign(f11);
                        // Builds a four-bit code: bit 0 is f00, bit 1 f01, bit 2 f10, bit 3 f11. A
                        // code and its complement, such as 1 and 14, describe the same crossing
                        // and share a case.
                        int sum = s00 + 2 * s01 + 4 * s10 + 8 * s11;
                        // f(x0,y0)=f00, f(x1,y0)=f10, f(x0,y1)=f01, f(x1,y1)=f11
                        if (f00 == 0 || f01 == 0 || f10 == 0 || f11 == 0)
                        { // the sign checks found no crossing, but a corner lies exactly on the zero set
                            if (sum == 0 || sum == 15)
                            {
                                // For example, f00 = 0 with the other corners negative gives sum
                                // 0. The rebuilt code is 1, so the (x0, y0) corner case draws
                                // through the zero corner; four zero corners give 15 and draw
                                // nothing.
                                int s1 = (f00 == 0) ? (1) : (0);
                                int s2 = (f01 == 0) ? (1) : (0);
                                int s3 = (f10 == 0) ? (1) : (0);
                                int s4 = (f11 == 0) ? (1) : (0);
                                sum = s1 + 2 * s2 + 4 * s3 + 8 * s4;
                            }
                        }
                        switch (sum)
                        {
                            case 0:
                            case 15:
                                break;
                            case 1:
                            case 14:
                                {
                                    // Exit flags are set only for cells in the first or last
                                    // column (i) or row (j), naming the border that each crossed
                                    // edge lies on.
                                    if (i == 0)
                                        exitXMin = true;
                                    if (j == 0)
                                        exitYMin = true;
                                    DrawCorner(f, knownToBeContinuous, x1, x0, y0, y1, f10, f00, f01);
                                }
                                break;
                            case 2:
                            case 13:
                                {
                                    if (i == 0)
                                        exitXMin = true;
                                    if (j == nY - 2)
                                        exitYMax = true;
                                    DrawCorner(f, knownToBeContinuous, x1, x0, y1, y0, f11, f01, f00);
                                }
                                break;
                            case 4:
                            case 11:
                                {
                                    if (i == nX - 2)
                                        exitXMax = true;
                                    if (j == 0)
                                        exitYMin = true;
                                    DrawCorner(f, knownToBeContinuous, x0, x1, y0, y1, f00, f10, f11);
                                }
                                break;
                            case 7:
                            case 8:
                                {
                                    if (i == nX - 2)
                                        exitXMax = true;
                                    if (j == nY - 2)
                                        exitYMax = true;
                                    DrawCorner(f, knownToBeContinuous, x0, x1, y1, y0, f01, f11, f10);
                                }
                                break;
                            case 3:
                            case 12:
                                {
                                    // Codes 3 and 12 mean f00 and f01 share a sign, so the split
                                    // runs between x0 and x1 and the curve crosses both y edges.
                                    if (j == 0)
                                        exitYMin = true;
                                    if (j == nY - 2)
                                        exitYMax = true;
                                    DrawAcrossVertical(f, knownToBeContinuous, x0, x1, y0, y1, f00, f10, f01, f11);
                                }
                                break;
                            case 5:
                            case 10:
                                {
                                    // Codes 5 and 10 mean f00 and f10 share a sign, so the curve
                                    // crosses both x edges.
                                    if (i == 0)
                                        exitXMin = true;
                                    if (i == nX - 2)
                                        exitXMax = true;
                                    DrawAcrossHorizontal(f, knownToBeContinuous, x0, x1, y0, y1, f00, f10, f01, f11);
                                }
                                break;
                            case 6:
                            case 9:
                                // Diagonal codes 6 and 9 fit two different corner cuts, so no
                                // segment is drawn here. The cell is refined if allowed, and every
                                // border it touches is flagged.
                                if (canSubdivideFurther)
                                    trySubdivide = true;
                                if (i == 0)
                                    exitXMin = true;
                                if (i == nX - 2)
                                    exitXMax = true;
                                if (j == 0)
                                    exitYMin = true;
                                if (j == nY - 2)
                                    exitYMax = true;
                                break;
                        }
                    }
                    if (trySubdivide)
                    {
                        // Sub-grid passes have canSubdivideFurther false, so this is reached only
                        // for top-level cells.
                        var iX = xValues.IndexOf(x0);
                        var iY = yValues.IndexOf(y0);
                        TrySubdivideBox(f, knownToBeContinuous, iX, iY, x0, y0, x1, y1);
                    }
                }
            }
        }

        void TrySubdivideBox(Func<double, double, double> f, bool knownToBeContinuous, int iX, int iY, double x0, double y0, double x1, double y1)
        {
            // The index is unique while iX stays below SubdivisionsChecked, which
            // LookForPlotPoints sets to the cells per axis. For example, with 10 subdivisions,
            // cell (3, 2) uses bit 23.
            var iXY = iX + SubdivisionsChecked * iY;
            var resubs = BoxesResubdivided(true);
            if (resubs.Length <= iXY)
                resubs.Length = iXY + 1;
            if (!resubs[iXY])
            {
                resubs[iXY] = true;
                var n = _NPiecesForSubdivision + 1;
                var subXValues = ListDoubleAdditions.EqualSpacedList(x0, x1, n);
                var subYValues = ListDoubleAdditions.EqualSpacedList(y0, y1, n);
                // The sub-grid may not refine again, and its exit flags are discarded.
                CalculatePlot(f, knownToBeContinuous, subXValues, subYValues, false, out _, out _, out _, out _);
            }
        }

        private static int NaNAwareSign(double x)
        {
            // NaN gets -2, so it matches only other NaN corners; zero is a sign of its own.
            return double.IsNaN(x) ? (-2) : (Math.Sign(x));
        }

        public static bool SignsMatch(double f00, double f10, double f01, double f11)
        {
            var s00 = NaNAwareSign(f00);
            var s10 = NaNAwareSign(f10);
            var s01 = NaNAwareSign(f01);
            var s11 = NaNAwareSign(f11);
            return s00 == s10 && s00 == s01 && s00 == s11;
        }

        /// <summary>
        /// All four values are tested for equality, so the order in which they are passed does not
        /// matter.
        /// </summary>
        public static bool SignsMatchAtAllFourCorners(Func<double, double, double> f, double x0, double x1, double y0, double y1)
        {
            var f00 = f(x0, y0);
            var f10 = f(x0, y1);
            var f01 = f(x1, y0);
            var f11 = f(x1, y1);
            return SignsMatch(f00, f10, f01, f11);
        }

        public void LookForPlotPoints(Func<double, double, double> f, bool knownToBeContinuous, double x0, double x1, double y0, double y1, int subdivisions, bool forceSubdivide, out bool exitXMin, out bool exitYMin, out bool exitXMax, out bool exitYMax)
        {
            exitXMin = exitYMin = exitXMax = exitYMax = false;
            var prevSubdivisionsChecked = SubdivisionsChecked;
            // Work is done only when more subdivisions are requested than were last computed, and,
            // unless forced, only on the first computation.
            if (subdivisions > prevSubdivisionsChecked)
            {
                if (forceSubdivide || prevSubdivisionsChecked == 0)
                {
                    bool subdivideOk;
                    if (forceSubdivide)
                        subdivideOk = true;
                    else
                    {
                        // Without forcing, equal signs at the four outer corners mean nothing is
                        // drawn. SubdivisionsChecked becomes 1, so later unforced calls skip until
                        // Reset or a forced call.
                        subdivideOk = !SignsMatchAtAllFourCorners(f, x0, x1, y0, y1);
                        if (!subdivideOk)
                            SubdivisionsChecked = 1;
                    }
                    if (subdivideOk)
                    {
                        ClearCache();
                        SubdivisionsChecked = subdivisions;
                        var n = subdivisions + 1;
                        var xValues = ListDoubleAdditions.EqualSpacedList(x0, x1, n);
                        var yValues = ListDoubleAdditions.EqualSpacedList(y0, y1, n);
                        CalculatePlot(f, knownToBeContinuous, xValues, yValues, true, out exitXMin, out exitYMin, out exitXMax, out exitYMax);

                        if (SubdivisionsChecked > 1)
                        {
                            // Applies when the curve came out as more than one path and FirstIndex
                            // finds a false refined bit (BoxesResubdivided(true) creates 16 false
                            // bits if none exist). Then everything is cleared and every cell is
                            // redrawn through a 4 by 4 sub-grid, replacing the coarse segments.
                            // The exit flags stay from the coarse pass.
                            if (PlotPaths != null && PlotPaths.PathCount > 1 && BoxesResubdivided(true).FirstIndex(false) != -1)
                            {
                                ClearCache();
                                for (int i = 0; i < subdivisions; i++)
                                {
                                    var x0i = xValues[i];
                                    var x1i = xValues[i + 1];
                                    for (int j = 0; j < subdivisions; j++)
                                    {
                                        var y0j = yValues[j];
                                        var y1j = yValues[j + 1];
                                        TrySubdivideBox(f, knownToBeContinuous, i, j, x0i, y0j, x1i, y1j);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
