/*
 * Draws a red circle centred in the element's arranged area, with a radius of one centimetre on
 * the main screen and a stroke width of one twentieth of that radius, rounded.
 */
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    public class CircleDrawingReloadTestElement : ReloadTestContentElement
    {
        public CircleDrawingReloadTestElement(TextElement text, TextElement reload) : base(text, reload)
        { }

        public override void LocalDraw(GraphicsContext g)
        {
            SizeF size = Arranged.Size;
            PointF center = new PointF(size.Width / 2, size.Height / 2);
            float radius = ScreenAdditions.ScreenCM(Common.Screen.MainScreen, 1);
            // For example, a 40-pixel centimetre gives a stroke width of 40 / 20 = 2.
            g.SetStrokeWidth(FloatAdditions.RoundToFloat(radius / 20));
            g.DrawCircle(center.X, center.Y, radius, Color.Red);
            g.DrawPath();
        }
    }
}
