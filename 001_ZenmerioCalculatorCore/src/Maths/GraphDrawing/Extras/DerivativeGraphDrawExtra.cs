using Zenmerio.Common.Graphics;
namespace Zenmerio.Calculator.Core.Maths.GraphDrawing.Extras
{
    using System.Collections.Generic;
    using System.Drawing;
    using Zenmerio.Calculator.Core.Expressions;
    using Zenmerio.Calculator.Core.Expressions.Parser;
    using Zenmerio.Calculator.Core.Expressions.User;
    using Zenmerio.Calculator.Core.Graphics;
    using Common;
    using Common.Graphics;
    using Common.Graphics.Expressions;
    using Math = System.Math;

    /// <summary>
    /// Shows the derivative graphically.
    /// </summary>
    internal class DerivativeGraphDrawExtra : EmptyGraphDrawExtra, IGraphDrawExtra
    {
        public UserEquation F { get; set; }
        public double X { get; set; }

        public DerivativeGraphDrawExtra(UserEquation equation, double x)
        {
            F = equation;
            X = x;
        }

        static List<IExpressionUIState> CreateGraphLabel(string text, Color color, GraphElement ge)
        {
            return ILabeledGraphElementAdditions.CreateStyledGraphLabelStates(ge, text, color);
        }

        public override void DrawExtra(GraphicsContext g, GraphElement graphElement, List<List<IExpressionUIState>> graphLabels)
        {
            GraphInfo info = graphElement.GraphInfo;
            UserEquation equation = F;
            double x = X;
            // Nothing is drawn when x lies off the visible x-range; a point there could not be
            // shown.
            if (!info.MathXIsOnScreen(x)) return;

            var param = EvaluationParameters.NonChecking(x);
            double y = equation.Evaluate(graphElement, param);
            // A y off-screen (including one too large to plot) also ends drawing before any
            // gridline work.
            if (!info.MathYIsOnScreen(y)) return;
            
            GraphGridlinesAndHashmarksDrawer drawer = new GraphGridlinesAndHashmarksDrawer(graphElement);
            // The hashmark spacing dx and its exponent come from the x-axis marks, so the second
            // point lands one tick away.
            drawer.AddMarksX(g, HashmarkType.Default, out int exp, out var dx, graphElement, false);
            var xMid = (info.XMax + info.XMin) / 2.0;
            var xStep = info.XStep;
            // Based on how far x is from the center of the graph,
            // set the direction the tangent line will be offset.
            double sign = 1;
            // Past the centre plus one step, the second point goes left so it tends to stay on
            // screen.
            if (x > xMid + xStep) sign = -1;
            // Find a nearby point. If we're very close to the
            // edge of the screen, look elsewhere.
            double dist = 0, nx = x, ny = y;
            int floor = 10;
            // Up to ten tries, each moving to the next smaller 1-2-5 spacing when the neighbour's
            // y is off-screen.
            for (int i = 0; i < floor; i++)
            {
                dist = dx * sign;
                nx = x + dist;
                param.Setup(nx);
                ny = equation.Evaluate(graphElement, param);
                if (info.MathYIsOnScreen(ny)) break;
                // Go until we find something on-screen.
                exp--;
                dx = GraphAndPlotStatics.FirstDigit125(exp);
            }
            // If all ten tries fail, nothing at all is drawn, not even the first point.
            if (!info.MathYIsOnScreen(ny)) return;
            UserExpressionType equationTabType = graphElement.GetGraphSettings().EquationsTabType;
            int equationIndex = PlatformCalculatorAppConvenience.EquationsForExpressionType(
                graphElement, equationTabType).SafeIndexOf(equation);
            // An equation not found in the tab gets whatever color SafeIndexOf's result maps to.
            Color color = UserExpressionStore.UserEquationColor(graphElement, equationIndex); // Would be a little odd to have a new color here.
            float radius = Screen.MainScreen.ScreenCM(0.15f);
            GraphInfoDrawing.DrawPoint(g, x, y, info, color, radius);
            GraphInfoDrawing.DrawPoint(g, nx, ny, info, color, radius);
            GraphInfoDrawing.DrawLineSegment(g, info, x, y, nx, y);
            GraphInfoDrawing.DrawLineSegment(g, info, nx, y, nx, ny);
            var labelYDiff = ny - y;
            // dist is never zero here, since dx comes from hashmark spacing; the slope is the
            // secant, not the exact derivative.
            var labelSlope = labelYDiff / dist;
            const string deltaXPrefix = "Δx=";
            const string deltaYPrefix = "Δy=";
            string deltaX = deltaXPrefix + IGetWindowModelAdditions.DisplayStringWithCurrentSettingsViaWM(graphElement, dist);
            string deltaY = deltaYPrefix + IGetWindowModelAdditions.DisplayStringWithCurrentSettingsViaWM(graphElement, labelYDiff);
            var attrDeltaX = graphElement.CreateGraphLabelAsText(deltaX, color);
            var attrDeltaY = graphElement.CreateGraphLabelAsText(deltaY, color);
            string label1 = equation.DisplayInputAndOutput(x, graphElement);
            string label2 = equation.DisplayInputAndOutput(nx, graphElement);
            string label3 = $"Δy/Δx=" + IGetWindowModelAdditions.DisplayStringWithCurrentSettingsViaWM(graphElement, labelSlope);
            HorizontalAlignmentEnum hAlign = sign > 0 ? HorizontalAlignmentEnum.Left : HorizontalAlignmentEnum.Right;
            attrDeltaY.SetHorizontalAlignmentQ(hAlign);
            // The text is horizontal. Position it in the center.
            var xTextMid = (x + nx) / 2;
            var yTextMid = (y + ny) / 2;
            float fontSize = attrDeltaX.BaseFont.GetPointSize();
            // This combines the offset direction with the slope sign so the Δx label sits on the
            // side away from the rising or falling curve; a zero slope counts as positive.
            double needsNegativeOffset = sign * Math.Sign(labelSlope);
            if (needsNegativeOffset == 0) needsNegativeOffset = 1;
            float defaultYOffset = 0, specialYOffset = 1.5f * fontSize;
            // For |slope| < 0.1 the Δx label moves two font sizes away, and the Δy label is lifted
            // by 1.5 font sizes.
            if (Math.Abs(labelSlope) < 0.1) // Very flat line.
            {
                needsNegativeOffset *= 2;
                defaultYOffset = -1 * specialYOffset;
            }
            // The text is horizontal. Place it over the center of the line.
            GraphInfoDrawing.DrawOffsetText(g, info, attrDeltaX, xTextMid, y, 0,
                (float)(fontSize * needsNegativeOffset)
                ); // The delta x above.
                   // The text is vertical. Position it in the endpoint.
            GraphInfoDrawing.DrawOffsetText(g, info, attrDeltaY, nx, yTextMid,
                (float)(fontSize * 0.5f * sign)             // ...we want the offset to be horizontal relative to the line.
                , defaultYOffset                            // Otherwise, the text might overlap the slope line, which is bad.
                ); // The delta y above. (Actually it's on the side.)

            var textH1 = CreateGraphLabel(label1, color, graphElement);
            var textH2 = CreateGraphLabel(label2, color, graphElement);
            var textH3 = CreateGraphLabel(label3, color, graphElement);
            var descriptive = CreateGraphLabel("To see the limit-taking process, zoom in.", Color.Black, graphElement);
            // The three value labels go at the end, and the hint is then placed first, ahead of
            // any labels already in the list.
            graphLabels.Add(textH1, textH2, textH3);
            graphLabels.Insert(0, descriptive);
        }
    }
}
