/*
 * Draws two gradient test squares, each a third of the arranged size: a red-to-blue horizontal one
 * at the origin and a white-to-green vertical one placed diagonally after it.
 */
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	public class TestLinearGradientElement : Element
	{
		public TestLinearGradientElement()
		{
		}

		public override void LocalDraw (GraphicsContext g)
		{
			var size = this.Arranged.Size;
			var w = (size.Width / 3.0f).RoundToFloat();
			var h = (size.Height / 3.0f).RoundToFloat();
			var rect1 = new RectangleF (0, 0, w, h);
			// The second rectangle is the first shifted by its own width and height. At 300x300,
			// the rectangles are 100x100 at (0,0) and at (100,100).
			var rect2 = rect1.Plus(new PointF(w, h));
			g.DrawHorizontalGradient (Color.Red, Color.Blue, rect1);
			g.DrawVerticalGradient (Color.White, Color.Green, rect2);

		}
	}
}
