/*
 * A bordered element that draws with coordinates at float extremes to check that the graphics
 * front end survives them. The values are both infinities, MaxValue, MinValue, NaN and one
 * ordinary value. ColorOutsideTheLines draws a red line for every ordered choice of four of these,
 * then calls DrawPath. DrawShapes draws a green circle and an outlined rectangle at each
 * coordinate pair except (0, 0). The debug break count is raised around both passes and restored
 * before the success message is drawn.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    public class StabilityTestElement : BorderedElement
    {
        /// <summary>
        /// The only ordinary coordinate in the list. Because it is zero, DrawShapes skips the pair
        /// where both coordinates use it.
        /// </summary>
        const float _FiniteValue = 0.0f;
        public StabilityTestElement(IElement parent) : base(parent)
        {
        }

        private List<float> WeirdValues()
        {
            var posInf = float.PositiveInfinity;
            var negInf = float.NegativeInfinity;
            var max = float.MaxValue;
            var min = float.MinValue;
            var nan = float.NaN;
            var finite = _FiniteValue;
            var returnValue = new List<float>
            {
                posInf, negInf, max, min, nan, finite
            };
            return returnValue;
        }

        private void ColorOutsideTheLines(GraphicsContext g)
        {
            var fs = WeirdValues();
            g.SetStrokeWidth(2);
            // Four nested loops over six values give 6 × 6 × 6 × 6 = 1296 DrawLine calls.
            foreach (var t1 in fs)
            {
                foreach (var t2 in fs)
                {
                    foreach (var t3 in fs)
                    {
                        foreach (var t4 in fs)
                        {
                            g.DrawLine(t1, t2, t3, t4, System.Drawing.Color.Red);
                        }
                    }
                }
            }
            g.DrawPath();
        }

        private void DrawShapes(GraphicsContext g)
        {   
            var fs = WeirdValues();
            foreach (var x in fs)
            {
                foreach (var y in fs)
                {
                    // Skips only (0, 0). A pair such as (0, NaN) is still drawn because NaN != 0
                    // is true, which leaves 35 of the 36 pairs.
                    bool drawCircle = x!=0.0f || y!=0.0f;
                    if (drawCircle)
                    {
                        g.DrawFilledCircle(x, y, 10.0f, System.Drawing.Color.Green);
                        var rect = new RectangleF(x, y, 20f, 20f);
                        g.DrawAndFillRectangle(rect, 3.0f, Color.Green, Color.Aqua);
                    }
                }
            }
        }

        public void ClaimSuccess(GraphicsContext g)
        {
            var s1 = @"If you see this, your front end passes the stability check.";
            Func<CommonFont> formatter = () => CommonFonts.ProportionalFont(1.2f);
            var at = new AttributedString(s1, formatter, Color.Black);
            g.DrawTextFoo(at, this.Bounds());
        }

        public override void LocalDraw(GraphicsContext g)
        {
            // The increment and decrement bracket only the two extreme-value passes, and
            // ClaimSuccess runs outside them.
            CommonDebug.IncrementBreakCount();
            ColorOutsideTheLines(g);
            DrawShapes(g);
            CommonDebug.DecrementBreakCount();
            // Drawn only after both passes return, so the message shows that they completed.
            ClaimSuccess(g);
        }
    }
}
