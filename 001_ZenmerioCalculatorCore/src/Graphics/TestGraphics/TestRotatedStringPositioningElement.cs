/*
 * Draws "ninety", "one eighty" and "two seventy" rotated by a quarter, half and three-quarter
 * turn. Each string is centred in a blue outline frame sized from its unrotated bounds. The frames
 * start at (4,4) and run left to right with a 10-unit gap, so rotated placement can be checked by
 * eye against the outlines.
 */
using System;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	internal class TestRotatedStringPositioningElement : Element
	{
		public TestRotatedStringPositioningElement(IElement parent) : base(parent)
		{
		}

		public override void LocalDraw(GraphicsContext g)
		{
			// Each AttributedString below gets this factory rather than a ready CommonFont.
			var liberation2 = new Func<CommonFont>(() => CommonFonts.ProportionalFont(2f, float.NaN, true, false, false));

			var rotated90text = new AttributedString("ninety", liberation2, Color.Black);
			var rotated90size = TextSizingAdditions.BoundingSize(WJOperatingSystem.TS, rotated90text,false,float.NaN);
			// A quarter turn swaps the axes, so text measuring 120x30 unrotated gets a 30x120
			// frame.
			var _90height = rotated90size.Width;
			var _90width = rotated90size.Height;
			RectangleF rotated90frame = new RectangleF(4, 4, _90width, _90height);

			g.DrawRectangle(rotated90frame, Color.Blue, 4);
			// The text is anchored at the frame's midpoint, and the angle is in radians: PI/2 for
			// ninety degrees.
			g.DrawRotatedText(rotated90text,
				rotated90frame.XMid(), rotated90frame.YMid(),
				Math.PI/2, float.NaN);

			var rotated180text = new AttributedString("one eighty", liberation2, Color.Black);
			var rotated180size = TextSizingAdditions.BoundingSize(WJOperatingSystem.TS, rotated180text, false, float.NaN);
			// A half turn keeps the unrotated width and height, so the size is used without
			// swapping.
			var rotated180frame = new RectangleF(rotated90frame.Right + 10, 4, rotated180size.Width, rotated180size.Height);
			g.DrawRectangle(rotated180frame, Color.Blue, 4);
			g.DrawRotatedText(rotated180text,
				rotated180frame.XMid(), rotated180frame.YMid(),
				Math.PI, float.NaN);

			var rotated270text = new AttributedString("two seventy", liberation2, Color.Black);
			var rotated270size = TextSizingAdditions.BoundingSize(WJOperatingSystem.TS, rotated270text, false, float.NaN);
			// Three quarter turns swap the axes again, just as in the ninety-degree case.
			RectangleF rotated270frame = new RectangleF(rotated180frame.Right + 10, 4, rotated270size.Height, rotated270size.Width);
			g.DrawRectangle(rotated270frame, Color.Blue, 4);
			g.DrawRotatedText(rotated270text,
				rotated270frame.XMid(), rotated270frame.YMid(),
				3 * Math.PI / 2, float.NaN);
		}
	}
}
