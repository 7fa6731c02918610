/*
 * Draws a red square outline centred in the element's arranged area, with sides two main-screen
 * centimetres long and a line width of one twentieth of the half side, rounded.
 */
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    public class SquareDrawingReloadTestElement : ReloadTestContentElement
    {
        public SquareDrawingReloadTestElement(TextElement text, TextElement reload) : base(text, reload)
        { }

        public override void LocalDraw(GraphicsContext g)
        {
            SizeF size = Arranged.Size;
            PointF center = new PointF(size.Width / 2, size.Height / 2);
            float halfSideLength = ScreenAdditions.ScreenCM(Common.Screen.MainScreen, 1);
            // With a 40-pixel centimetre and a centre at (100, 60), the square spans (60, 20) to
            // (140, 100).
            RectangleF rectangle = new RectangleF(center.X - halfSideLength, center.Y - halfSideLength, 2 * halfSideLength, 2 * halfSideLength);
            float lineWidth = FloatAdditions.RoundToFloat(halfSideLength / 20);
            g.DrawRectangle(rectangle, Color.Red, lineWidth);
        }
    }
}
