/*
 * Static helpers that draw onto a GraphicsContext: a rectangle fill made of stacked horizontal
 * lines, text drawn over its measured bounding box with a dot at its anchor, and several test
 * scenes with fixed coordinates. Coloured lines go through the DrawLine extension, which calls
 * SetColor before drawing. The path scenes build MoveTo and LineTo sequences and stroke them with
 * DrawPath.
 */
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
	public static class DrawingOperations
	{
		public static void DrawFilledRectangle(GraphicsContext g, RectangleF rect, Color color)
		{
			var top = rect.Top;
			var left = rect.Left;
			var right = rect.Right;
			var bottom = rect.Bottom;
			// Steps one unit at a time from top while below bottom, drawing one line per step. For
			// example, top 10.5 and bottom 13 draws lines at 10.5, 11.5 and 12.5. A zero or
			// negative height draws nothing.
			for (var i = top; i < bottom; i++)
			{
				g.DrawLine(left, i, right, i, color);
			}
		}

		public static void DrawStringOnDisplayRectangle(GraphicsContext g, AttributedString s, float x, float y)
		{
			// The dark red box is the area the shared text sizing reports for s at x, y. The
			// radius-4 violet dot marks the anchor. Text is drawn last so it sits on top of both,
			// and it goes through DrawTextImplementation at the raw x, y, with none of the
			// alignment offsets the DrawText extension applies.
			var rect = Settings.S.TextSizing.BoundingRectangle(s, x, y);
			var color = Color.DarkRed;
			DrawFilledRectangle(g, rect, color);
			var color2 = Color.BlueViolet;
			g.DrawFilledCircle(x, y, 4, color2);
			g.DrawTextImplementation(s, x, y);
		}

		public static void DrawStringOnMultilineDisplayRectangle(GraphicsContext g, AttributedString s, float maxWidth, float x, float y)
		{
			// Measures with the same maxWidth that is later passed to DrawTextImplementation, so
			// the box reflects the wrapped layout the text is drawn with.
			var rect = g.BoundingRectangle(s, x, y, maxWidth);
			var color = Color.DarkRed;
			DrawFilledRectangle(g, rect, color);
			var color2 = Color.BlueViolet;
			g.DrawFilledCircle(x, y, 4, color2);
			g.DrawTextImplementation(s, x, y, maxWidth);
		}

		/// <summary>
		/// The last LineTo returns to p1, closing the triangle before DrawPath strokes it. No
		/// SetColor is called here.
		/// </summary>
		public static void DrawTestTriangleTwo(GraphicsContext g)
		{
			var p1 = new PointF(50, 100);
			var p2 = new PointF(190, 100);
			var p3 = new PointF(120, 180);

			g.MoveTo(p1.X, p1.Y);
			g.LineTo(p2.X, p2.Y);
			g.LineTo(p3.X, p3.Y);
			g.LineTo(p1.X, p1.Y);

			g.DrawPath();
		}



		/// <summary>
		/// min grows before each draw, so the first lines are at spacing, not 0, and the last can
		/// pass max. With spacing 40 and max 100, lines fall at 40, 80 and 120. spacing must be
		/// positive for the loop to end.
		/// </summary>
		public static void DrawGrid(GraphicsContext g, float spacing, float max = 1500)
		{
			var min = 0.0f;
			while (min < max)
			{
				min += spacing;
				var color = Color.Red;
				g.DrawLine(min, 0, min, max, color);
				g.DrawLine(0, min, max, min, color);
			}
		}

		/// <summary>
		/// The MoveTo calls in the middle of each sequence start new subpaths. The final
		/// LineTo(1000,1000) continues from (15,300), the end of the last subpath.
		/// </summary>
		public static void DrawTestDiscontinuousPath(GraphicsContext g)
		{
			g.SetColor(Color.Red);
			g.MoveTo(100,100);
			g.LineTo(20,100);
			g.LineTo(100,20);
			g.MoveTo(200,200);
			g.LineTo(250,250);
			g.LineTo(250,300);
			g.DrawPath();

			g.SetColor(Color.Purple);
			g.MoveTo(100,100);
			g.LineTo(500,500);
			g.LineTo(0,500);
			g.LineTo(500,0);

			g.MoveTo(5,20);
			g.LineTo(5,300);
			g.MoveTo(15,20);
			g.LineTo(15,300);

			g.LineTo(1000,1000);
			g.DrawPath();
		}

		/// <summary>
		/// The 25-unit grid is drawn first so everything else lands on top. The small box of lines
		/// around (50,300)-(60,310) sits at the anchor used for string1. The two wrapped calls draw
		/// the same string4 at widths 150 and 75.
		/// </summary>
		public static void DrawTestTriangleThree(GraphicsContext g)
		{
			DrawGrid(g, 25);
			var p1 = new PointF(50, 100);
			var p2 = new PointF(190, 100);
			var p3 = new PointF(120, 180);

			var font = new PCLFont(50);
			var smallFont = new PCLFont(25);
			var color = Color.White;
			var string1 = new AttributedString("quickly", font, color);
			var string2 = new AttributedString("fubar", font, color);
			var string3 = new AttributedString("gkB", font, color);
			var string4 = new AttributedString("Three lines now", smallFont, color);
			var string5 = new AttributedString("x", font, color);

			g.DrawLine(p1.X, p1.Y, p2.X, p2.Y, color);
			g.DrawLine(p2.X, p2.Y, p3.X, p3.Y, color);
			g.DrawLine(p3.X, p3.Y, p1.X, p1.Y, color);

			g.DrawTextImplementation(string1, p1.X, p1.Y + 210);

			g.DrawLine(p1.X, p1.Y + 200, p1.X + 10, p1.Y + 200, color);
			g.DrawLine(p1.X, p1.Y + 210, p1.X + 10, p1.Y + 210, color);

			g.DrawLine(p1.X, p1.Y + 200, p1.X, p1.Y + 210, color);
			g.DrawLine(p1.X + 10, p1.Y + 200, p1.X + 10, p1.Y + 211, color);

			DrawStringOnDisplayRectangle(g, string2, 100, 40);
			DrawStringOnDisplayRectangle(g, string3, 100, 110);
			DrawStringOnDisplayRectangle(g, string5, 200, 110);
			DrawStringOnMultilineDisplayRectangle(g, string4, 150, 10, 180);
			DrawStringOnMultilineDisplayRectangle(g, string4, 75, 10, 260);
		}

		/// <summary>
		/// Four red lines outlining a 100 by 100 square from (100,600) to (200,700).
		/// </summary>
		public static void DrawTestRectangle(GraphicsContext g)
		{
			var color = Color.Red;
			var p1 = new PointF(100, 600);
			var p2 = new PointF(100, 700);
			var p3 = new PointF(200, 700);
			var p4 = new PointF(200, 600);
			g.DrawLine(p1.X, p1.Y, p2.X, p2.Y, color);
			g.DrawLine(p2.X, p2.Y, p3.X, p3.Y, color);
			g.DrawLine(p3.X, p3.Y, p4.X, p4.Y, color);
			g.DrawLine(p4.X, p4.Y, p1.X, p1.Y, color);
		}

		/// <summary>
		/// A narrow green triangle with a letter drawn at each vertex. The third letter is shifted
		/// 10 units right of p3.
		/// </summary>
		public static void DrawTinyTriangle(GraphicsContext g)
		{
			var color = Color.LimeGreen;
			var p1 = new PointF(225, 50);
			var p2 = new PointF(245, 50);
			var p3 = new PointF(225, 250);
			g.DrawLine(p1.X, p1.Y, p2.X, p2.Y, color);
			g.DrawLine(p2.X, p2.Y, p3.X, p3.Y, color);
			g.DrawLine(p3.X, p3.Y, p1.X, p1.Y, color);

			var font = new PCLFont(25);
			var string1 = new AttributedString("A", font, color);
			var string2 = new AttributedString("C", font, color);
			var string3 = new AttributedString("C", font, color);

			g.DrawTextImplementation(string1, p1.X, p1.Y);
			g.DrawTextImplementation(string2, p2.X, p2.Y);
			g.DrawTextImplementation(string3, p3.X+10, p3.Y);
		}
	}
}
