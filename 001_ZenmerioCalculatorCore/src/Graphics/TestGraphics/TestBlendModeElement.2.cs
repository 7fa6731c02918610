/*
 * Draws a row of three equal cells across the top of the element, each holding a half-transparent
 * red diagonal line drawn under a different blend mode: source-over, XOR and source-in. A black
 * filled square is drawn in the third cell before its line, so the source-in line lands on
 * existing content.
 */
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	internal class TestBlendModeElement : Element
	{
		public TestBlendModeElement()
		{
		}

		public override void LocalDraw (GraphicsContext g)
		{
			g.SetStrokeWidth (4.0f);
			g.SetBlendMode (Common.Graphics.BlendMode.SourceOver);
			var size = this.ContentBounds ().Size;
			var minSide = size.MinSide ();
			// The cell side is a third of the shorter side; with 300x600 bounds, the cells are 100
			// wide and span x 0 to 300.
			var sideSize = minSide / 3.0f;
			var color = Color.FromArgb (128, Color.Red);
			g.DrawLine (0, 0, sideSize, sideSize, color);

			g.SetBlendMode (Common.Graphics.BlendMode.Xor);
			g.DrawLine (sideSize, 0, 2.0f * sideSize, sideSize, color);
			var fillRect = new RectangleF (2.0f * sideSize, 0, sideSize, sideSize);
			g.DrawAndFillRectangle (fillRect, 4,  Color.Black, Color.Black);

			// This blend mode is still set on the graphics context when the method returns;
			// nothing here restores the earlier mode.
			g.SetBlendMode (Common.Graphics.BlendMode.SourceIn);
			g.DrawLine (2.0f * sideSize, 0, 3.0f * sideSize, sideSize, color);
		}
	}
}
