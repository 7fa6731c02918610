/*
 * Tests positioning of rotated text: three strings are drawn rotated by a quarter, half and
 * three-quarter turn, each around the center of a blue outline sized to where the rotated text
 * should land. The outlines sit side by side, 10 apart, starting at (4,4).
 */
using System;
using System.Drawing;

using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	internal class TestRotatedStringPositioningElement : Element
	{
		public TestRotatedStringPositioningElement()
		{
		}

		public override void LocalDraw (GraphicsContext g)
		{
			Func<CoreFont> proportionalFont = () => CommonFonts.ProportionalFont (2.0f);

			var string1 = new AttributedString ("ninety", proportionalFont);
			var boundingSize = Common.OperatingSystem.TS.BoundingSize (string1);
			var w1 = boundingSize.Width;
			var h1 = boundingSize.Height;
			// Width and height are swapped because a quarter-turn puts the text's width along the
			// vertical. For example, a 60x20 string gets a 20x60 box at (4,4), centered at
			// (14,34).
			var rect1 = new RectangleF (4, 4, h1, w1);
			g.DrawRectangle (rect1, Color.Blue, 4);
			g.DrawRotatedText (string1, rect1.XMid (), rect1.YMid (), Math.PI / 2.0);

			var string2 = new AttributedString ("one eighty", proportionalFont);
			var size2 = Common.OperatingSystem.TS.BoundingSize (string2);
			// The half turn keeps the text's orientation along the horizontal, so this box uses
			// the measured size unswapped.
			var rect2 = new RectangleF (rect1.Right + 10, rect1.Top, size2.Width, size2.Height);
			g.DrawRectangle (rect2, Color.Blue, 4);
			g.DrawRotatedText (string2, rect2.XMid (), rect2.YMid (), Math.PI);


			var string3 = new AttributedString ("two seventy", proportionalFont);
			var size3 = Common.OperatingSystem.TS.BoundingSize (string3);
			// As with the quarter turn, three quarters of a turn makes the text run vertically, so
			// width and height are swapped again.
			var rect3 = new RectangleF (rect2.Right + 10, rect1.Top, size3.Height, size3.Width);
			g.DrawRectangle (rect3, Color.Blue, 4);
			g.DrawRotatedText (string3, rect3.XMid (), rect3.YMid (), Math.PI + Math.PI / 2.0f);
		}
	}
}
