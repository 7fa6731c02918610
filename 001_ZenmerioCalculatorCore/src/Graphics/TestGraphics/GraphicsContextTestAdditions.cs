/*
 * Draws a test grid over an element's arranged area. Lines are placed every 100 units starting at
 * 100 and stay strictly inside the bounds, in gray at stroke width 1 unless told otherwise. For a
 * width of 350, vertical lines land at 100, 200 and 300.
 */
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics {
	public static class GraphicsContextTestAdditions {
		public static void DrawGrid(this GraphicsContext g, IElement element, float strokeWidth = 1f, Color? gridColor = null) {
			var arranged = element.GetArranged();
			var width = arranged.Width;
			var height = arranged.Height;
			g.SetColor(gridColor ?? Color.Gray);
			g.SetStrokeWidth(strokeWidth);
			for (int i = 100; i < width; i += 100)
				g.DrawLine(i, 0, i, height);
			for (int j = 100; j < height; j += 100)
				g.DrawLine(0, j, width, j);
			// Called once after all the lines have been added.
			g.DrawPath();
		}
	}
}
