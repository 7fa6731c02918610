/*
 * Two test elements each draw a red outline centred in their arranged area, sized from one screen
 * centimetre. The circle and the square share the same centre, size and stroke-width rule.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using System.Drawing;
namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	public class CircleDrawingReloadTestElement : ReloadTestContentElement
	{
		public CircleDrawingReloadTestElement(IElement parent, TextElement text, TextElement reload) : base(parent, text, reload)
		{
		}

		public override void LocalDraw(GraphicsContext g)
		{
			SizeF size = Arranged.Size;
			PointF center = new PointF(size.Width / 2, size.Height / 2);

			float radius = Screen.MainScreen.ScreenCM(1);
			// The stroke is a twentieth of the radius, so it scales with screen density; for
			// example, a radius of 40 gives a width of 2.
			g.SetStrokeWidth((radius / 20).RoundToFloat ());
			g.DrawCircle(center.X, center.Y, radius, Color.Red);
			g.DrawPath();
		}
	}

	public class SquareDrawingReloadTestElement : ReloadTestContentElement
	{
		public SquareDrawingReloadTestElement(IElement parent, TextElement text, TextElement reload) : base(parent, text, reload)
		{
		}

		public override void LocalDraw(GraphicsContext g)
		{
			SizeF size = Arranged.Size;
			PointF center = new PointF(size.Width / 2, size.Height / 2);

			float radius = Screen.MainScreen.ScreenCM(1);
			// Side length is twice the radius, so this square encloses the circle the sibling
			// element draws.
			var rect = new RectangleF(center.X - radius, center.Y - radius, radius * 2, radius * 2);

			float w = (radius / 20).RoundToFloat();
			g.DrawRectangle(rect, Color.Red, w);
		}
	}
}
