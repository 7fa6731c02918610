/*
 * Draws a Riemann-sum view of a definite integral on a graph. DrawExtra samples the equation at
 * the left end of each of NRects equal-width rectangles between XLower and XUpper, fills them, and
 * adds up their areas. It also inserts a hint label, a rectangle-count label and a total-area
 * label into the caller's label list. NRectsInput is a step count that NRectsForInput turns into a
 * rectangle count, so small steps reach thousands of rectangles. With five or fewer rectangles,
 * DrawArea also writes each rectangle's area and returns a screen y that the next label avoids.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing.Extras
{
    class DefiniteIntegralGraphDrawExtra : EmptyGraphDrawExtra
    {
        public UserEquation Equation { get; set; }
        public double XLower { get; set; }
        public double XUpper { get; set; }
        public Color Color { get; set; }

        /// <summary>
        /// The area label, updated in place for each rectangle.
        /// </summary>
        AttributedString _WorkString;

        /// <summary>
        /// Counts grow with every step in widening strides: by 1 up to 10, then by 5, 10, 50, 100,
        /// 500 and finally 1000. For example, 16 gives 10 * (16 - 12) = 40 and 22 gives 50 * (22 -
        /// 20) = 100; inputs below 1 give 1.
        /// </summary>
        public static int NRectsForInput(int input)
        {
            if (input < 1)
                return 1;
            if (input < 10)
                return input;
            if (input < 16)
                return 5 * (input - 8);
            if (input < 22)
                return 10 * (input - 12);
            if (input < 28)
                return 50 * (input - 20);
            if (input < 34)
                return 100 * (input - 24);
            if (input < 40)
                return 500 * (input - 32);
            return 1000 * (input - 36);
        }

        public int NRects => NRectsForInput(NRectsInput);

        /// <summary>
        /// Keeps the step at 1 or more; for example, a step of 3 adjusted by -5 becomes 1.
        /// </summary>
        public void AdjustNRects(int deltaInput)
        {
            NRectsInput = Math.Max(1, NRectsInput + deltaInput);
        }

        public int NRectsInput { get; set; } = 1;

        public DefiniteIntegralGraphDrawExtra(UserEquation equation, Color color, double xLower, double xUpper)
        {
            Equation = equation;
            Color = color;
            XLower = xLower;
            XUpper = xUpper;
        }

        /// <summary>
        /// Centers the area rectangleWidth * y over the rectangle, at the screen position of min(0,
        /// y) shifted by the font point size. It returns the screen y it used, or avoidScreenY
        /// unchanged when the font has no size, so the caller can pass it to the next label.
        /// </summary>
        public float DrawArea(GraphicsContext g, GraphInfo info, CommonFont font, Color color, double x, double rectWidth, double y, float avoidScreenY, string prefix = "")
        {
            var usingAvoidScreenY = avoidScreenY;
            if (font.GetPointSize() > 0)
            {
                var yValue = Zenmerio.Common.Maths.NumberFormatAdditions.DisplayString(rectWidth * y, DecimalDisplayOptionsFactory.DefiniteIntegralArea);
                var s = prefix + yValue;
                var xCenter = x + 0.5 * rectWidth;
                var y0 = Math.Min(0, y);
                var fontPtSize = font.GetPointSize();
                // Math.Min gives NaN for a NaN y, and the label then falls back to the axis at 0.
                var yShift = double.IsNaN(y0) ? ((double)0) : y0;
                float yScreen0 = GraphInfoAdditions.ToScreenY(info, yShift) + fontPtSize;
                // A label closer than 0.9 point sizes to the previous one is pushed one point size
                // past it. The first call passes NaN, which is not finite, so the first label is
                // never moved.
                if (avoidScreenY.IsFinite() && Math.Abs(avoidScreenY - yScreen0) < fontPtSize * 0.9f)
                    yScreen0 = avoidScreenY + fontPtSize;
                var xScreenCenter = GraphInfoAdditions.ToScreenX(info, xCenter);
                if (yScreen0.IsFinite())
                {
                    var dxScreen = GraphInfoAdditions.ToScreenDX(info, 2 * rectWidth);
                    _WorkString = Zenmerio.Common.AttributedStrings.CreateOrUpdate(s, font, color, HorizontalAlignmentEnum.Center, VerticalAlignmentEnum.Bottom, _WorkString);
                    g.DrawTextFromPoint(_WorkString, xScreenCenter, yScreen0, dxScreen);
                }
                usingAvoidScreenY = yScreen0;
            }
            return usingAvoidScreenY;
        }

        /// <summary>
        /// Sets how many rectangles are actually drawn: 500 when the screen's smaller side exceeds
        /// 600 pixels, otherwise 250.
        /// </summary>
        int DrawManyRects()
        {
            if (Zenmerio.Common.Screen.MainScreen.PixelSize.MinSide() > 600)
                return 500;
            return 250;
        }

        public override void DrawExtra(GraphicsContext g, GraphElement graphElement, List<List<Common.Graphics.Expressions.IExpressionUIState>> graphLabels)
        {
            var color = Color;
            var info = graphElement.GetGraphInfo();
            string ss = "To see the limiting process, drag right";
            if (Math.Max(XUpper, XLower) < info.XMin || Math.Min(XUpper, XLower) > info.XMax)
            {
                var l = CalculatorNumberFormatAdditions.DisplayStringWithCurrentSettings(XLower, graphElement);
                var u = CalculatorNumberFormatAdditions.DisplayStringWithCurrentSettings(XUpper, graphElement);
                ss = string.Format("Integral is off screen ({0} -> {1})", l, u);
            }
            {
                var list = ILabeledGraphElementAdditions.CreateStyledGraphLabelStates(graphElement, ss, color);
                // Labels go in at index 0, then 2, then 3, each counted after the earlier inserts.
                // List.Insert throws for an index above Count, so graphLabels must already hold at
                // least one entry.
                graphLabels.Insert(0, list);
            }
            int n1 = DrawManyRects();
            {
                var n = NRects;
                var ss2 = "Rects: " + n;
                if (n > n1)
                {
                    ss2 += " (not all drawn)";
                }
                {
                    var list = ILabeledGraphElementAdditions.CreateStyledGraphLabelStates(graphElement, ss2, color);
                    graphLabels.Insert(2, list);
                }
            }
            var x0 = XLower;
            var x1 = XUpper;
            var equ = Equation;
            var xDiff = x1 - x0;
            var rectWidth = xDiff / NRects;
            var lineWidth = graphElement.GetGraphSettings().AxisStrokeWidth * 0.8f;
            var font = graphElement.GetGraphLabelFont();
            var y = float.NaN;
            var sumArea = 0.0;
            var drawIndex = -1.0;
            int nDraw = Math.Min(NRects, n1);
            // Gives the outline alpha for negative rectangles, between 64 and 128. For example,
            // 250 drawn of a 500 cap gives 128 - (int)(32.0) = 96.
            int gray = 128 - (int)(64.0f * nDraw / n1);
            using (var evalParams = EvaluationParameters.NonChecking())
            {
                for (int i = 0; i < NRects; i++)
                {
                    var x = x0 + ((double)i / NRects) * xDiff;
                    evalParams.Setup(x);
                    var v = equ.Evaluate(graphElement, evalParams);
                    var rect = new RectangleD(x, 0, rectWidth, v);
                    // NaN or infinite values are neither drawn nor added to the sum.
                    if (v.IsFinite())
                    {
                        sumArea += rectWidth * v;
                        // i * n1 / NRects uses integer division, so when NRects exceeds n1,
                        // several rectangles share a ratio and only the first finite one is drawn.
                        // For example, 1000 rectangles with n1 = 250 give ratio 0 for i = 0 to 3,
                        // so every fourth rectangle is drawn.
                        double drawRatio = i * n1 / NRects;
                        if (drawRatio > drawIndex)
                        {
                            drawIndex = drawRatio;
                            byte alpha = 64;
                            // Negative rectangles get a fainter fill (alpha 32 instead of 64) and
                            // the gray outline instead of the full color.
                            if (v < 0)
                                alpha = 32;
                            Color circleColor = Color.FromArgb(alpha, color);
                            Color outlineColor = v >= 0 ? color : Color.FromArgb(gray, color);
                            var screenRectMaybeEmpty = info.ToScreen(rect);
                            g.DrawAndFillRectangle(screenRectMaybeEmpty, lineWidth, outlineColor, circleColor);
                        }
                    }
                    switch (NRects)
                    {
                        case 1:
                            {
                                // Quotes mark a signed area: the label is quoted when the value or
                                // the width is negative. y is not updated here, since there is
                                // only one label.
                                var prefix = v < 0 || rectWidth < 0 ? "\"Area\":" : "Area: ";
                                DrawArea(g, info, font, color, x, rect.Width, v, y, prefix);
                            }
                            break;
                        case 2:
                        case 3:
                            {
                                var prefix = v < 0 || rectWidth < 0 ? "\"A:\"" : "A:";
                                y = DrawArea(g, info, font, color, x, rect.Width, v, y, prefix);
                            }
                            break;
                        case 4:
                        case 5:
                            {
                                y = DrawArea(g, info, font, color, x, rect.Width, v, y);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            sumArea = DoubleAdditions.RoundSmallToZero(sumArea);
            var s = graphElement.DisplayStringWithCurrentSettingsViaWM(sumArea);
            var area = "∑ area = " + s;
            {
                var list = ILabeledGraphElementAdditions.CreateStyledGraphLabelStates(graphElement, area, color);
                graphLabels.Insert(3, list);
            }
        }
    }
}
