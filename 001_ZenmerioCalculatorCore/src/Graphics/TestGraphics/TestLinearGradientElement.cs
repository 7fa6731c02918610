/*
 * Draws two gradient test cells on a grid that splits the arranged size into thirds. A horizontal
 * red-to-blue gradient fills the top-left cell, and a vertical white-to-green gradient fills the
 * cell diagonally below and to its right.
 */
using System.Drawing;

using Zenmerio.Common.Graphics;
using Zenmerio.Common;
using static Zenmerio.Common.Graphics.GraphicsContextAdditions;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    public class TestLinearGradientElement : Element
    {
        public TestLinearGradientElement(IElement parent)
            : base(parent)
        {
        }

        public override void LocalDraw(GraphicsContext g)
        {
            var size = Arranged.Size;
            // Despite the names these are thirds: an arranged size of 300x90 gives 100x30 cells.
            var quarterWidth = (size.Width / 3).RoundToFloat();
            var quarterHeight = (size.Height / 3).RoundToFloat();
            var quadrant1 = new RectangleF(0, 0, quarterWidth, quarterHeight);
            // The second cell is the first moved by one cell in each direction; for 300x90 it
            // starts at (100,30).
            var quadrant4 = quadrant1.Plus(new PointF(quarterWidth, quarterHeight));

            g.DrawHorizontalGradient(Color.Red, Color.Blue, quadrant1);
            g.DrawVerticalGradient(Color.White, Color.Green, quadrant4);
        }
    }
}
