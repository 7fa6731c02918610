/*
 * Extends the rectangular drawer with a polar overlay: circles around the origin and twelve radial
 * lines with angle labels. DrawSpiderWeb draws the radial lines first, then the circles. Circle
 * spacing is half the X hashmark spacing from the base class. Each radial label is placed near
 * where its line leaves the screen, nudged off its own line, and dropped if it crosses a
 * neighboring line.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using System;
using System.Drawing;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Graphics;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing {
    // THIS ONE ALSO DRAWS THE POLAR CIRCLES AND RADIAL LINES

    partial class GraphGridlinesAndHashmarksDrawerWithPolar : GraphGridlinesAndHashmarksDrawer {

        public const int NPolarRadialLines = 12;

        public GraphGridlinesAndHashmarksDrawerWithPolar(IGridlinesAndHashmarksWithPolar targetElement)
        : base(targetElement) {
            TargetElementWithPolar = targetElement;
        }

        public IGridlinesAndHashmarksWithPolar TargetElementWithPolar { get; set; }

        /// <summary>
        /// The radial line label, updated in place for each line.
        /// </summary>
        AttributedString _WorkAttributedString;

        /// <summary>
        /// Gets the point and edge where the radial line leaves the screen, and returns without a
        /// label if there is none. The label is centered on that point moved back along the line by
        /// the polar label margin. It is then shifted off the line toward the inside of the edge,
        /// and skipped if it still crosses either neighboring line.
        /// </summary>
        private void LabelPolarLine(GraphicsContext g, LineD radialLineD, string labelText, GraphInfo info, LineD avoid1, LineD avoid2) {

            var target = TargetElementWithPolar;
            var src = GraphInfoLineAdditions.LineExitsScreenPoint(info, radialLineD);
            PointD oldScreenPointRef = src.Item1;
            RectangleEdge? edgeExitedThroughRef = src.Item2;
            if (oldScreenPointRef.IsNaN) return;
            if (!edgeExitedThroughRef.HasValue) return;
            RectangleEdge edgeExitedThrough = edgeExitedThroughRef.Value;
            PointD unitTangentDir = radialLineD.UnitTangentVector;
            PointF oldScreenPoint = GraphInfoAdditions.ToScreen(info, oldScreenPointRef);
            PointF unitTangentDirScreen = GraphInfoAdditions.ToScreenVector(info, unitTangentDir);
            // Visible length from the origin end to the exit point. Lines shorter on screen than
            // 1.6 times the margin get no label.
            float lineLengthOnScreen = PointFAdditions.Distance(GraphInfoAdditions.ToScreen(info, radialLineD.Point1), oldScreenPoint);
            PointF radialNormal = unitTangentDirScreen.Normalized();
            float fontScale = info.FontScaleFactor;
            CommonFont font = CalculatorFonts.DefaultHashmarkLabelFont(float.NaN).Times(fontScale, float.MinValue);
            float marginPastGraphRect = target.GetPolarLabelDR(font);
            if (lineLengthOnScreen < 1.6f * marginPastGraphRect) return;
            PointD unitTangentCounterclockwise = edgeExitedThrough.TangentVectorCounterclockwise();
            PointF wedgeNormalInside = unitTangentCounterclockwise.ToPointF();

            // Get label size.
            Color color = target.GetPolarLineLabelColor();
            // One attributed string is reused for every radial label and updated in place.
            _WorkAttributedString = AttributedStrings.CreateOrUpdate(labelText, font, color, _WorkAttributedString);
            var af = WJOperatingSystem.TS;
            RectangleF bounds = af.RawBoundingRectangle(_WorkAttributedString, true, float.NaN);
            SizeF sizeF = bounds.Size;
            // Adds 6 to the measured width and height and truncates both to whole numbers.
            float width = (int)(sizeF.Width + 6);
            float height = (int)(sizeF.Height + 6);

            // Find the proposed location of the label.
            LineF oldLine = GraphInfoLineAdditions.ToScreen(info, radialLineD);
            PointF delta = PointFAdditions.Times(radialNormal, marginPastGraphRect);
            // Subtracting moves back from the exit point toward the origin by marginPastGraphRect.
            PointF center = PointFAdditions.Minus(oldScreenPoint, delta); // This centers the proposed label
            RectangleF testRect = new RectangleF(center.X - width / 2f, center.Y - height / 2f, width, height);
            // TranslateRectToAvoidLine moves the rect off the line in the direction of
            // wedgeNormalInside. NaN means no placement was found, and the label is skipped.
            RectangleF bestRect = oldLine.TranslateRectToAvoidLine(testRect, wedgeNormalInside);
            if (bestRect.IsNaN()) return;
            LineF av1 = GraphInfoLineAdditions.ToScreen(info, avoid1);
            LineF av2 = GraphInfoLineAdditions.ToScreen(info, avoid2);
            bool xx1 = av1.IntersectsInteriorOfRect(bestRect);
            bool xx2 = av2.IntersectsInteriorOfRect(bestRect);
            if (xx1 || xx2) {
                return;
            }
            _WorkAttributedString.HorizontalAlignmentQ = HorizontalAlignmentEnum.Center;
            _WorkAttributedString.VerticalAlignmentQ = VerticalAlignmentEnum.Center;
            g.DrawTextFoo(_WorkAttributedString, bestRect, float.NaN);

        }

        private void DrawPolarCircles(GraphicsContext g, bool quickly) {
            var target = TargetElementWithPolar;
            GraphInfo info = target.GetGraphInfo();
            double rMin = info.MinR;
            double rMax = info.MaxR;
            // Circles are spaced at half the X hashmark spacing, so a mark spacing of 2 gives
            // rings every 1. The starting radius is the first multiple at or above rMin, so rMin
            // 2.3 gives 3; with rMin 0 it starts at firstR, so no zero-radius circle is drawn.
            // Circles are drawn while the radius stays below rMax.
            double firstR = GraphAndPlotStatics.FirstDigit125(HashmarkSpacingInputX(), HashmarkType.Default) / 2;
            double radius;
            if (0 == rMin) {
                radius = firstR;
            } else {
                radius = Math.Ceiling(rMin / firstR) * firstR;
            }
            Color color = target.GetPolarCircleColor();
            while (radius < rMax) {
                RectangleF rect = info.RectangleForCircleAroundOriginWithRadius(radius);
                g.DrawEllipseInRect(rect, color);
                radius += firstR;
            }

        }

        /// <summary>
        /// Segment from the origin to distance maxCoord at the given angle in radians.
        /// </summary>
        public static LineD NewRadialLine(double radians, double maxCoord) {
            double x = maxCoord * Math.Cos(radians);
            double y = maxCoord * Math.Sin(radians);
            LineD res = new LineD(default(PointD), new PointD(x, y));
            return res;
        }

        public void DrawPolarRadialLines(GraphicsContext g, AngleMode mode) {
            var target = TargetElementWithPolar;
            GraphInfo info = target.GetGraphInfo();
            Color color = target.GetPolarRadialLineColor();
            double max = info.MaxAbsValueOfAnyCoordOnScreen;
            double maxCoord = max * 1.5;
            int n = NPolarRadialLines;
            // With 12 lines, each is 360 / 12 = 30 degrees from the next.
            for (int i = 0; i < n; i++) {
                LineD lineD = NewRadialLine(i * 2 * Math.PI / n, maxCoord);
                LineF line = GraphInfoLineAdditions.ToScreen(info, lineD);
                g.DrawLine(line, color);
                string s;
                // Radian labels reduce 2i/n with π: i 3 gives 6/12, reduced to 1/2. Degree labels
                // use integer math: i 3 gives 90.
                if (mode == AngleMode.Radians) {
                    s = new global::Zenmerio.Common.Maths.LongFraction(2 * i, n).Simplify().ToString("π");
                } else {
                    s = (i * 360 / n).ToString();
                }
                // The neighbors one step to either side, at length max, are the lines a label must
                // not cross. For i 0 the lower neighbor is at -30 degrees, the same line as 330.
                double radiansAvoid1 = (i - 1) * 2 * Math.PI / n;
                double radiansAvoid2 = (i + 1) * 2 * Math.PI / n;
                LineD avoid1 = NewRadialLine(radiansAvoid1, max);
                LineD avoid2 = NewRadialLine(radiansAvoid2, max);
                LabelPolarLine(g, lineD, s, info, avoid1, avoid2);
            }
        }

        public void DrawSpiderWeb(GraphicsContext g, AngleMode mode, bool quickly) {
            // Radial lines are drawn and labeled before the circles.
            DrawPolarRadialLines(g, mode);
            DrawPolarCircles(g, quickly);
        }
    }

}
