/*
 * Two test elements for checking text and layout drawing. The first draws the same text at two
 * font sizes, one after the other along one y, with a thick line through that y so the text can be
 * compared to it. The second is a green-yellow scroll content element. After the base drawing, it
 * centres a label giving its measured size and overlays a grid of black lines spaced one screen
 * centimetre apart.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using System.Drawing;

namespace Zenmerio.Calculator.Core
{
	public class TestTextBaselineElement : Element
	{
		public TestTextBaselineElement(IElement parent) : base(parent)
		{
		}

		public override void LocalDraw(GraphicsContext g)
		{
			var font = new CommonFont(80, false, false);
			// x and y are the anchor passed to DrawText for both strings, and the same y is used
			// for the line below.
			float x = 30;
			float y = 100;
			var string1 = new AttributedString("AqxjM", font, Color.Red);
			g.DrawText(string1, new PointF(x, y));
			var font2 = new CommonFont(30, false, false);
			var string2 = new AttributedString("AqxjM", font2, Color.Green);
			// The smaller green string starts 200 units right of the red one, so both can be
			// compared against one line.
			g.DrawText(string2, new PointF(x + 200, y));
			g.SetStrokeWidth(4);
			// The line runs from x to x + 250 at height y and crosses both strings.
			g.DrawLine(x, y, 250 + x, y);
		}
	}

	internal class ExperienceTestScrollContentElement : ScrollContentElement
	{
		public ExperienceTestScrollContentElement(IElement parent) : base(parent)
		{
			SetBackgroundColor(Color.GreenYellow);
		}

		// And finally, draw black stripes along both axes.
		public void DrawStripes(GraphicsContext g)
		{
			var measuredSize = Measured;
			var width = measuredSize.Width;
			var height = measuredSize.Height;
			var styledString = AttributedStrings.CreateOrUpdate($"Test Scroll Element {width} x {height}. IOS behavior is ideal; Android needs to be different.", CommonFonts.AdjustedProportionalFont(2.4f), Color.BlueViolet);

			styledString.SetHorizontalAlignmentQ(HorizontalAlignmentEnum.Center, true);
			styledString.SetVerticalAlignmentQ(VerticalAlignmentEnum.Center, true);
			g.DrawTextFoo(styledString, measuredSize.ToRectangleF().Inset(20));


			// The first line sits at gap, not at 0, so no line is drawn on the left or top edge;
			// with width 350 and gap 100, vertical lines fall at x = 100, 200 and 300.
			var gap = Screen.MainScreen.ScreenCM(1);
			var x = gap;
			g.SetStrokeWidth(1);
			while (x < width)
			{
				g.DrawLine(x,0,x,height,Color.Black);
				x += gap;
			}
			var y = gap;
			while (y < height)
			{
				g.DrawLine(0, y, width, y, Color.Black);
				y += gap;
			}
		}

		public override void LocalDraw(GraphicsContext g)
		{
			// Base drawing comes first so the background and label lie under the stripes.
			base.LocalDraw(g);
			DrawStripes(g);
		}
	}
}
