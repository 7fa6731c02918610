/*
 * Measures, places and draws a text expression state, and works out where its editing cursor sits.
 * Measuring takes the single-line text width plus a font-based cursor fudge and adds padding. It
 * clamps that width between the cursor width and the available width, then takes a height of at
 * least ascent plus descent plus padding and at least the cursor height. The cursor frame combines
 * an x from the text before the cursor index, a y centred on the rendered text, and a size derived
 * from the font's point size. Touch handling works the other way, from x back to a cursor index.
 */
#region

using System;
using System.Drawing;
using Zenmerio.Common.Debugging;

#endregion

namespace Zenmerio.Common.Graphics.Expressions
{
	public class TextExpressionDrawer : ModelDrawer<TextExpressionUIState>
	{
		//---------------------------------------------------Get Drawing Size Text--------------------------------------------

		private static void UpdateDrawingFontSize(AttributedString aText, SizeF internalSize,
			float singleLineShrinkRatio)
		{
			// The font size is fitted to a width that is narrower by the cursor fudge.
			var cursorFudge = GetCursorFudge(aText);
			var fudgedSize = new SizeF(internalSize.Width - cursorFudge, internalSize.Height);
			aText.ComputeDrawingFontSize(fudgedSize, 1,
				singleLineShrinkRatio);
		}

		//---------------------------------------GetDrawingBoundsImplementation--------------------------------------------

		public override RectangleF GetDrawingBoundsImplementation(RectangleF available,
			TextExpressionUIState model)
		{
			var padding = model.Padding;
			// Only horizontal padding is removed; Y and height are left alone, so vertical padding
			// neither shifts nor shrinks the text area.
			available.X += padding.Left;
			available.Width -= padding.LinearWidth();

			var internalSize = available.Size;
			var aText = model.GetDrawingSizedAttributedText(internalSize, model.Editing, model.Editing);

			var singleLineShrinkRatio = model.GetSingleLineTextShrinkRatioViaSS();
			UpdateDrawingFontSize(aText, internalSize, singleLineShrinkRatio);

			var cursorFudge = GetCursorFudge(aText);
			// The fudge is taken off the width only when the text fits on one line at this width;
			// multi-line text keeps the full inner width.
			var fudgeIfSingleLine = aText.IsSingleLine(internalSize.Width) ? cursorFudge : 0;
			var mySize = new SizeF(internalSize.Width - fudgeIfSingleLine, internalSize.Height);
			var location = new PointF(available.X, available.Y);

			var result = new RectangleF(location, mySize);
			return result;
		}

		public override bool DrawImplementation(GraphicsContext g, RectangleF rect,
			TextExpressionUIState model)
		{
			// aText is sized from the whole rect, while the target rectangle comes from
			// GetDrawingBoundsImplementation, which applies the padding.
			var aText = model.GetDrawingSizedAttributedText(rect.Size, model.Editing, model.Editing);

			var textRect = GetDrawingBoundsImplementation(rect, model);

			g.DrawTextFoo(aText, textRect);

			return true;
		}

		//---------------------------------------DoMeasure--------------------------------------------

		public override SizeF DoUnadjustedMeasureImplementation(SizeF internalAvailable,
			TextExpressionUIState model)
		{
			var maxWidth = internalAvailable.Width;
			var r = WJOperatingSystem.TS;

			// The cursor width serves as the lower bound when the width is restricted below, so
			// even empty text is at least one cursor wide, unless the cursor width was itself
			// capped by the available width.
			var left = CursorWidth(model, internalAvailable);
			var cursorPositioningFudgeFactor = GetCursorFudgeDestructive(model);
			var att = new AttributedString(model.GetAttributedText());

			var font = att.GetFont();
			// The copy's font size is computed for a single line of unlimited width, so the
			// bounding width below is that of the unwrapped text.
			att.ComputeSingleLineDrawingFontSize(new SizeF(float.MaxValue, internalAvailable.Height),
				null, float.NaN, 20);
			// Rounded up after the fudge is added: a bounding width of 40.2 with a fudge of 2
			// gives 43.
			var width = (float) Math.Ceiling(r.BoundingWidth(att) + cursorPositioningFudgeFactor);

			// The text width is limited to the available width before padding is added, so padding
			// can push rawWidth past maxWidth until the range restriction below.
			var unrestrictedRawWidth = Math.Min(internalAvailable.Width, width);
			var rawWidth = unrestrictedRawWidth;

			var padding = model.Padding;
			// The padding sum is rounded up: 2.5 on each side adds 5.
			rawWidth += (float) Math.Ceiling(padding.Left + padding.Right);

			var clampedRawWidth = rawWidth.RestrictToRange(left, maxWidth);
			var rawHeight = r.BoundingHeight(att, true, clampedRawWidth);

			var ascent = r.RawAscent(font);
			var descent = r.RawDescent(font);
			var padHeight = (float) Math.Ceiling(padding.Top + padding.Bottom);
			// Ascent and descent are each rounded up before padding is added: ascent 11.2, descent
			// 3.1 and padding 2+2 give 12+4+4=20.
			var minHeight = (float)
				(Math.Ceiling(ascent) + Math.Ceiling(descent) +
				 padHeight);

			// Taller measured text, such as wrapped lines, replaces that minimum.
			if (rawHeight + padHeight > minHeight)
			{
				minHeight = rawHeight + padHeight;
			}

			// A fixed large size keeps the available height from capping the cursor height, so the
			// result is always at least one cursor tall.
			var rawHeightl2 = CursorHeight(model, new SizeF(1000, 10000));
			var mySize = new SizeF(clampedRawWidth, (float) Math.Max(rawHeightl2, minHeight));
			return mySize;
		}

		//---------------------------------------CursorFrame--------------------------------------------

		private float TextXForCursorLocationCalculations(AttributedString s, ThicknessF padding,
			SizeF mySize)
		{
			// Places the text start by alignment as x = padding.Left + m·(free − padding.Left),
			// where free is the truncated width minus text width, fudge and right padding. With
			// width 100, text 40, fudge 2, padding 4 on each side and a multiplier of 0.5, free is
			// 54 and x = 4 + 0.5·50 = 29. The result is truncated to a whole number.
			var alignmentMult = s.GetHorizontalAlignment().Multiplier();
			var renderedTextWidth = WJOperatingSystem.TS.BoundingWidth(s);
			var fudge = GetCursorFudge(s);
			var spaceForMysteriousText = (int) mySize.Width - renderedTextWidth - fudge -
			                             padding.Right;
			var characterForCursor = padding.Left;
			var x = characterForCursor + alignmentMult * (spaceForMysteriousText - characterForCursor);
			return (int) x;
		}

		//--------------------------------CursorFrameProperties---------------------------------------------

		public AttributedString BeforeCursorAttributedString(TextExpressionUIState state, SizeF mySize)
		{
			var resultAttString = state.GetDrawingSizedAttributedText(mySize, true, true);
			var cursorIndex = state.CursorIndex;
			var text = resultAttString.Text;
			// An index equal to Length is allowed and means the cursor after the last character;
			// anything outside 0..Length throws.
			if (cursorIndex < 0 || cursorIndex > resultAttString.Length)
			{
				throw new BreakingException(
					"Cursor index out of bounds " + cursorIndex + "text=\"" + text + "\"");
			}

			var textBeforeCursor = text.Substring(0, cursorIndex);
			var attributedString = new AttributedString(resultAttString);
			// The prefix keeps the drawing font size of the full string, so its advance is
			// measured at the size of the displayed text.
			attributedString.SetTextWithoutClearingDrawingFontSize(textBeforeCursor);
			return attributedString;
		}

		private float BeforeCursorTextWidth(TextExpressionUIState state, SizeF mySize)
		{
			var attributedString = BeforeCursorAttributedString(state, mySize);
			return WJOperatingSystem.TS.CursorAdvance(attributedString);
		}

		private float CursorXMax(TextExpressionUIState state, SizeF mySize)
		{
			float result;
			var cursorWidth = CursorWidth(state, mySize);
			// The width must exceed the cursor width and the height must exceed 10; smaller boxes
			// put the cursor at x 0.
			if (mySize.Width > cursorWidth && mySize.Width > 0 && mySize.Height > 10)
			{
				var mysteriousText = state.GetDrawingSizedAttributedText(mySize, true, true);
				var padding = state.Padding;
				var textXForCursorLocationCalculations =
					TextXForCursorLocationCalculations(mysteriousText, padding, mySize);

				var cursorIndex = state.CursorIndex;
				var beforeCursorTextWidth = BeforeCursorTextWidth(state, mySize);

				var cursorXAdvance = beforeCursorTextWidth;

				var fudge = GetCursorFudge(mysteriousText);
				// This is the cursor's right edge: the text start plus the prefix advance plus the
				// fudge, restricted to between one cursor width and the full width.
				result = textXForCursorLocationCalculations + cursorXAdvance + fudge;
				result = result.RestrictToRange(cursorWidth, mySize.Width);
			}
			else
			{
				result = 0;
			}

			return result;
		}

		private float CursorHeight(TextExpressionUIState state, SizeF mySize)
		{
			var cursorHeight = 0f;
			cursorHeight = CursorHeightStatic(state.GetDrawingSizedAttributedText(mySize, true, true).GetFont());

			if (cursorHeight > mySize.Height)
			{
				cursorHeight = mySize.Height;
			}

			return cursorHeight;
		}

		private float CursorWidth(TextExpressionUIState state, SizeF mySize)
		{
			var cursorHeight = CursorHeight(state, mySize);
			// One tenth of the cursor height, rounded to the nearest whole number: height 17 gives
			// 2 (1.7+0.5 truncated), and height 14 gives 1.
			float cursorWidth = (int) (cursorHeight * 0.1f + 0.5f);

			if (cursorWidth > mySize.Width)
			{
				cursorWidth = mySize.Width;
			}

			return cursorWidth;
		}

		private Color CursorColor => CommonColors.Cursor;

		public RectangleF CursorFrame(TextExpressionUIState state, SizeF myInternalSize)
		{
			// When not editing, the frame is RectangleFAdditions.NaN rather than an empty
			// rectangle.
			var result = RectangleFAdditions.NaN;
			if (state.Editing)
			{
				var right = myInternalSize.Width;
				var initialX = CursorXMax(state, myInternalSize);
				var y = CursorY(state, myInternalSize.Height);
				var width = CursorWidth(state, myInternalSize);
				var height = CursorHeight(state, myInternalSize);
				// CursorXMax gives the right edge, so the truncated width is subtracted to get the
				// left edge, and the check below pulls the frame back inside if it would cross the
				// right side.
				var x = initialX - (int) width;
				if (x + width > right)
				{
					x = right - width;
				}

				var rectangle = new RectangleF(x, y, width, height);
				result = rectangle;
			}

			return result;
		}

		private static float GetCursorFudgeDestructive(TextExpressionUIState state)
		{
			// The same factor as GetCursorFudge, but taken from the font of the model's attributed
			// text.
			return WJOperatingSystem.CursorPositioningFudgeFactor(state.GetAttributedText().GetFont());
		}

		public static float GetCursorFudge(AttributedString aText)
		{
			return WJOperatingSystem.CursorPositioningFudgeFactor(aText.GetFont());
		}

		//------------------------------------CursorYForGood-----------------------------------------

		public static float TextYStatic(AttributedString aText, float myHeight)
		{
			var font = aText.GetFont();

			var r = WJOperatingSystem.TS;
			var ascent = r.Ascent(font);
			var descent = r.Descent(font);
			var valign = aText.GetVerticalAlignment();
			// The offset comes from TextDY for the font's ascent plus descent within myHeight,
			// under the text's vertical alignment.
			return GraphicsContextAdditions.TextDY(myHeight, ascent + descent, valign);
		}

		public float CursorY(TextExpressionUIState state, float myHeight)
		{
			// The text is sized with unlimited width and the given height.
			var mySize = new SizeF(float.MaxValue, myHeight);
			var interval =
				state.GetDrawingSizedAttributedText(mySize, true, true).GetRenderedYInterval(
					new RectangleF(0, 0, float.MaxValue, myHeight));
			// Centres the cursor on the middle of the rendered text's vertical extent, then keeps
			// it inside the box: a rendered range of 4..20 has middle 12, so a 14-high cursor
			// starts at 12−7=5, restricted to 0..myHeight−14.
			var middleY = interval.Start + interval.Width / 2;
			var cursorHeight = CursorHeight(state, mySize);
			var halfCursorHeight = (int) (cursorHeight * 0.5);
			return (middleY - halfCursorHeight).RestrictToRange(0, myHeight - cursorHeight);
		}

		//---------------------Cursor Setting-------------------------

		public static float CursorHeightStatic(CommonFont font)
		{
			// Point size times 1.15, rounded to the nearest whole number: 12 pt gives 14 (13.8+0.5
			// truncated).
			return (int) ((font.GetPointSize() * 1.15f) + 0.5f);
		}

		public TouchToCursorInfo GetCursorInfoForLocation(SizeF mySize, PointF screenLocation,
			TextExpressionUIState state)
		{
			var screenX = screenLocation.X;
			var mysteriousText = state.GetDrawingSizedAttributedText(mySize, true, true);
			var padding = state.Padding;
			var textXForCursorLocationCalculations =
				TextXForCursorLocationCalculations(mysteriousText, padding, mySize);
			var fudge = GetCursorFudge(mysteriousText);

			// Mirrors CursorXMax by removing the text start and the fudge from the touch x, so the
			// single-line lookup works in x relative to the text.
			var normalizedScreenX = screenX - textXForCursorLocationCalculations - fudge;

			var cursorInfo =
				mysteriousText.SingleLineCursorIndexForX(normalizedScreenX);

			return cursorInfo;
		}
	}
}
