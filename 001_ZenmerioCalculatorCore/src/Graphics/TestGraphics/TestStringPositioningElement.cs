/*
 * Tests text positioning. Red 30-point text is wrapped to half the measured width and placed so
 * its right edge sits at three quarters of the arranged width, at y 260. Two translucent grey bars
 * are drawn next to it, and a translucent grey child element is laid out over the computed text
 * frame so it can be compared with the drawn text. DrawAboveBelow adds brown and green
 * "above"/"below" labels that compare rectangle-based and point-based drawing. Each property
 * recomputes on every read, so results follow the current Measured and Arranged sizes.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Common;

using static Zenmerio.Common.Graphics.GraphicsContextAdditions;
using static Zenmerio.Common.TextSizingAdditions;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	public partial class TestStringPositioningElement : Element
	{
		Element _Child;
		/// <summary>
		/// Created on first access with this element as its parent and a half-transparent grey
		/// background; later reads return the same instance.
		/// </summary>
		IElement Child
		{
			get
			{
				if (_Child == null)
				{
					_Child = new Element(this);
					_Child.SetBackgroundColor(Color.FromArgb(127, 127, 127, 127));
				}
				return _Child;
			}
		}

		public override bool GetCanDraw()
		{
			return true;
		}

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
			yield return Child;
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			// The child's layout rectangle is the text frame, so the grey overlay marks where the
			// text is expected to be.
			var frame = TextFrame;
			((ILayout)Child).Layout(frame);
		}

		public TestStringPositioningElement(IElement parent) : base(parent)
		{
		}

		public CommonFont Font
		{
			get
			{
				return new CommonFont(30);
			}
		}

		public AttributedString AttributedText
		{
			get
			{
				return new AttributedString(staticText, Font, Color.Red);
			}
		}

		public float TextWidth
		{
			get
			{
				// The width measurement is limited by TextMaxAllowedWidth, so a long string
				// reports at most the wrapped width.
				return WJOperatingSystem.TS.BoundingWidth(AttributedText, true, TextMaxAllowedWidth);
			}
		}

		public float TextMaxAllowedWidth
		{
			get
			{
				return Measured.Width / 2;
			}
		}


		public float TextMaxX
		{
			get
			{
				return Arranged.Size.Width * 3 / 4;
			}
		}

		public float TextX
		{
			get
			{
				// Right-aligns the text at TextMaxX: if Arranged and Measured are both 400 wide,
				// the wrap limit is 200 and TextMaxX is 300, so 150-wide text starts at x 150.
				return TextMaxX - TextWidth;
			}
		}


		public float TextY
		{
			get
			{
				return 260;
			}
		}

		public RectangleF TextFrame
		{
			get
			{
				// This frame is measured with TextSizing.Current, whereas LocalDraw measures with
				// WJOperatingSystem.TS.
				var result = TextSizing.Current.BoundingRectangle(AttributedText,
					true, TextMaxAllowedWidth).Plus(new PointF(TextX, TextY));
				return result;
			}
		}

		/// <summary>
		/// Draws "above" and "below" in brown, left and bottom aligned, in 200x80 boxes at y 20 and
		/// y 100. It then draws them again in green at the points (100,40) and (100,120), so the
		/// two drawing calls can be compared.
		/// </summary>
		public void DrawAboveBelow(GraphicsContext g)
		{
			var font = new CommonFont(20);
			var color = Color.Brown;
			var horizontal = HorizontalAlignmentEnum.Left;
			var vertical = VerticalAlignmentEnum.Bottom;
			var above = new AttributedString("above", font, color, horizontal, vertical);
			var below = new AttributedString("below", font, color, horizontal, vertical);

			g.DrawTextFoo(above, new RectangleF(20, 20, 200, 80));
			g.DrawTextFoo(below, new RectangleF(20, 100, 200, 80));

			// The same AttributedString objects are recoloured and reused for the point-based
			// pass.
			above.Color = below.Color = Color.Green;
			g.DrawTextXY(above, 100, 40);
			g.DrawTextXY(below, 100, 120);

		}

		public override void LocalDraw(GraphicsContext g)
		{
			var attributedText = AttributedText;
			var textRect = WJOperatingSystem.TS.BoundingRectangle(attributedText, true,
				TextMaxAllowedWidth).Plus(new PointF(TextX, TextY));
			// The grey bars start 10 units to the right of the text's right edge and share its top
			// and height.
			var additionalTextX = textRect.X + textRect.Width + 10;
			// This takes 80% of the width left after the text: with an arranged width of 400 and
			// text ending at 300, the bars start at 310, the wider one is 72 wide and the narrower
			// one 36.
			var additionalTextWidth = FloatAdditions.MultiplyAndRound(Arranged.Width - additionalTextX, 0.8f, false);
			var testRect = new RectangleF(additionalTextX, textRect.Y, additionalTextWidth, textRect.Height);
			const float testDivider = 2;
			var lesserRect = new RectangleF(additionalTextX, textRect.Y,
				additionalTextWidth / testDivider, textRect.Height);
			var testColor = Color.FromArgb(127, 127, 127, 127);
			// Both bars are half transparent, so the part where they overlap shows darker.
			g.DrawAndFillRectangle(testRect, 0, testColor, testColor);
			g.DrawAndFillRectangle(lesserRect, 0, testColor, testColor);

			g.DrawTextXY(attributedText, TextX, TextY, TextMaxAllowedWidth);

			DrawAboveBelow(g);

			// Logs this element's debug state after everything is drawn.
			IElementAdditions.DebugLog(this);
		}
	}
}
