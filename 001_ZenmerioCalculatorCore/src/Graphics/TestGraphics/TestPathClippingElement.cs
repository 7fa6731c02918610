/*
 * Draws a red and brown rectangle, with 10 as the extra argument, inside a fixed 200x100 box at
 * (100,100), clipped to the ellipse inscribed in that box.
 */
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Common;

using static Zenmerio.Common.Graphics.GraphicsContextAdditions;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	public class TestPathClippingElement : Element
	{
        public TestPathClippingElement(IElement parent) : base(parent)
        {
        }

        public override void LocalDraw(GraphicsContext g)
        {
            var bounds = new RectangleF(100, 100, 200, 100);
            var clip = ClipPaths.EllipseInRect(bounds);
            // The clip is set before the rectangle is drawn, so the drawing is cut to the ellipse.
            g.ClipToPath(clip);
            g.DrawAndFillRectangle(bounds, 10, Color.Red, Color.Brown);
        }
    }
}
