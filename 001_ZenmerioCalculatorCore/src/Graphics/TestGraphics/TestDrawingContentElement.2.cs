/*
 * Draws a drawing-commands test on an aqua background over a grid. The left column draws a stroked
 * red circle and a stroked purple square at the quarter points of the arranged size. The right
 * column builds the same shapes another way: it fills a larger red or purple shape, then fills a
 * smaller one in the background color over it, leaving a ring or frame.
 */
using System;
using System.Drawing;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    public class TestDrawingContentElement : Element
    {
        public TestDrawingContentElement()
        {
            SetBackgroundColor(Color.Aqua);
        }
        public override void LocalDraw(GraphicsContext g)
        {
            GraphicsContextTestAdditions.DrawGrid(g, this);

            var size = Arranged.Size;
            float width = size.Width;
            float one4Width = (width / 4).RoundToFloat();
            float three4Width = (3 * width / 4).RoundToFloat();
            float height = size.Height;
            float one4Height = (height / 4).RoundToFloat();
            float three4Height = (3 * height / 4).RoundToFloat();
            float diffWidth = three4Width - one4Width;
            float diffHeight = three4Height - one4Height;
            // Example: for a 400×240 arrangement, the quarter points are x = 100 and 300 and y =
            // 60 and 180. The differences are 200 and 120, so innerRadius is min(50, 30) = 30 and
            // width2 is 3.
            float innerRadius = Math.Min(diffWidth / 4, diffHeight / 4).RoundToFloat();
            float width2 = (innerRadius / 10).RoundToInt();
            g.SetStrokeWidth(width2);
            Color innerColor1 = Color.Red;
            Color innerColor2 = Color.Purple;
            g.DrawCircle(one4Width, one4Height, innerRadius,Color.Red);
            // The two filled circles of radius innerRadius ± width2/2 leave a ring width2 wide,
            // centered on innerRadius. With 30 and 3, that is radii 31.5 and 28.5.
            g.DrawFilledCircle(three4Width, one4Height, innerRadius + width2 / 2, Color.Red);
            Color bgColor = GetBackgroundColor();
            g.DrawFilledCircle(three4Width, one4Height, innerRadius - width2 / 2, bgColor);

            var rect1 = new RectangleF(one4Width - innerRadius, three4Height - innerRadius, 2 * innerRadius, 2 * innerRadius);
            g.DrawRectangle(rect1, innerColor2, width2);
            
            // The square uses the same approach: rect2 has side 2 × (30 + 1.5) = 63, and rect3,
            // inset by width2 = 3, has side 57, leaving a purple border 3 wide.
            float remainingRadius = innerRadius + width2 / 2;
            var rect2 = new RectangleF(three4Width - remainingRadius, three4Height - remainingRadius, 2*remainingRadius, 2*remainingRadius);
            g.DrawFilledRectangleSetsStrokeWidth(rect2, innerColor2);

            var rect3 = rect2.Inset(width2);
            g.DrawFilledRectangleSetsStrokeWidth(rect3, bgColor);

        }
    }
}
