/*
 * Tests path clipping: it clips to the ellipse inscribed in a fixed 200×100 rectangle at (100,
 * 100), then draws and fills that rectangle in red and brown with width 10, so only the elliptical
 * part appears.
 */
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    public class TestPathClippingElement : Element
    {
        public TestPathClippingElement()
        {
        }

        public override void LocalDraw(GraphicsContext g)
        {
            RectangleF viewRect = new RectangleF(100, 100, 200, 100);
            IClipPath clipFrame = ClipPaths.EllipseInRect(viewRect);

            g.ClipToPath(clipFrame);

            g.DrawAndFillRectangle(viewRect, 10, Color.Red, Color.Brown);

        }
    }
}
