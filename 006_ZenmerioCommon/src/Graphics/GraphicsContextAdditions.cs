/*
 * Extension helpers that build higher-level drawing on the GraphicsContext primitives: point and
 * line overloads, rectangles, gradients, stroke width in centimetres, and aligned text. Text is
 * measured with WJOperatingSystem.TS rather than with the context. Text placement has two steps.
 * First an anchor point in a rectangle is chosen from the string's alignments. Then TextDX and
 * TextDY shift that anchor to the left end of the first baseline, which is the point handed to
 * DrawTextXY. Filled rectangles are drawn as one thick line, so they change the stroke width and
 * issue DrawPath.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using MathNet.Numerics.LinearAlgebra;

using Zenmerio.Common.Maths;
using Splat;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.AccessibilityStrats;

namespace Zenmerio.Common.Graphics
{
	public static class GraphicsContextAdditions
	{

		#region DrawText overloads

		/// <summary>
		/// Passes the point straight through; DrawTextFromPoint computes it as the left end of the
		/// first baseline.
		/// </summary>
		public static void DrawTextXY(this GraphicsContext g, IAttributedString attributedString, float x, float y, float maxWidth = float.NaN)
		{
			var point = new PointF(x, y);
			g.DrawTextAtPoint(attributedString, point, maxWidth);
		}

		#endregion

		// ReSharper disable once InconsistentNaming
		public static void DrawBitmap(this GraphicsContext context, IBitmap bitmap, PointF point)
		{
			var x = point.X;
			var y = point.Y;
			context.DrawBitmap(bitmap, x, y);
		}

		public static void DrawText(this GraphicsContext context, IAttributedString text, PointF point, float maxWidth = float.NaN)
		{
			context.DrawTextXY(text, point.X, point.Y, maxWidth);
		}

		/// <summary>
		/// The context argument is not used; ascent comes from the shared text service.
		/// </summary>
		public static float Ascent(this GraphicsContext context, CommonFont font)
		{
			return WJOperatingSystem.TS.Ascent(font);
		}

		public static float Descent(this GraphicsContext context, CommonFont font)
		{
			return WJOperatingSystem.TS.Descent(font);
		}

		/// <summary>
		/// <para>
		/// Calculates the bounding rectangle for the attributed string AND all its
		/// children
		/// </para>
		/// </summary>
		public static RectangleF BoundingRectangle(this GraphicsContext context, IAttributedString s, bool useDrawingFont, float maxWidth = float.NaN)
		{
			return WJOperatingSystem.TS.BoundingRectangle(s, useDrawingFont, maxWidth);
		}

		public static void DrawLine(this GraphicsContext context, PointF p1, PointF p2)
		{
			context.DrawLine(p1.X, p1.Y, p2.X, p2.Y);
		}

		public static void DrawLine(this GraphicsContext context, PointF p1,
			PointF p2, Color color)
		{
			var x = p1.X;
			var y = p1.Y;
			// dx and dy hold the second point's absolute coordinates, not offsets.
			var dx = p2.X;
			var dy = p2.Y;
			DrawLine(context, x, y, dx, dy, color);
		}

		public static void DrawLine(this GraphicsContext context,
			float x1, float y1, float x2, float y2, Color color)
		{
			// The colour is set on the context before the line and is not restored afterwards.
			context.SetColor(color);
			context.DrawLine(x1, y1, x2, y2);
		}

		public static void DrawLine(this GraphicsContext context,
			LineF line, Color color)
		{
			DrawLine(context, line.Point1, line.Point2, color);
		}

		public static void DrawLine(this GraphicsContext context,
			LineF line)
		{
			DrawLine(context, line.Point1, line.Point2);
		}

		public static void LabelLine(this GraphicsContext context, LineF line, 
			AttributedString text, ILineLabelLocation labelLocation,
			Color labelBackgroundColor = default(Color))
		{
			// Sizes the text and asks the location strategy for a rect beside the line. The rect
			// is filled with the background colour, which is skipped when alpha is 0 (as it is for
			// the default colour), and the text is then drawn aligned inside it.
			var textSize = TextSizing.Current.BoundingSize(text);
			var labelRect = labelLocation.GetLabelRect(line, textSize);
			DrawFilledRectangleRequiresEmptyPath(context, labelRect, labelBackgroundColor);
			DrawTextFoo(context, text, labelRect);
		}

		public static RectangleF BoundingRectangle(this GraphicsContext context,
		   IAttributedString s, bool useDrawingFont, float x, float y, float maxWidth = float.NaN)
		{
			// Same bound as the other overload, shifted by (x, y); a bound at (0,-12) with x 10
			// and y 50 becomes (10,38).
			var tran = BoundingRectangle(context, s, useDrawingFont, maxWidth);
			var usInstead = tran;
			usInstead.X = x + tran.X;
			usInstead.Y = y + tran.Y;
			return usInstead;
		}

		/// <summary>
		/// Horizontal offset from the anchor to the text's left edge: the width truncated to whole
		/// pixels times the alignment multiplier. Width 101.6 with a multiplier of 0.5 gives 101 ×
		/// 0.5 = 50.5.
		/// </summary>
		private static float TextDX(float width, HorizontalAlignmentEnum alignment)
		{
			var multiplier = alignment.Multiplier();
			return ((int)width) * multiplier;
		}

		/// <summary>
		/// Offset subtracted from the anchor y to reach the first baseline. Baseline gives 0, and
		/// Top gives -ascent, so the baseline sits one ascent below the anchor. Center with height
		/// 31 and ascent 10 gives 15 - 10 = 5, putting the baseline 5 above the anchor. Any other
		/// value throws.
		/// </summary>
		internal static float TextDY(float height, float ascent, VerticalAlignmentEnum alignment)
		{
			float retVal;
			switch (alignment)
			{
				case VerticalAlignmentEnum.Baseline:
					// do nothing
					retVal = 0;
					break;
				case VerticalAlignmentEnum.Top:
					retVal = -ascent;
					break;
				case VerticalAlignmentEnum.Center:
					retVal = (int)(height / 2) - ascent;
					break;
				case VerticalAlignmentEnum.Bottom:
					retVal = height - ascent;
					break;
				default:
					throw new NotSupportedException();

			}
			return retVal;
		}

		/// <summary>
		/// <para>
		/// Draws the attributed string with its properties (and its children!)
		/// but ignoring the pixel alignment / layoutMode properties (those are only used
		/// for advancing the cursor prior to overriding), using the point specified
		/// as being the appropriate alignment point for its alignment, using the native
		/// or emulated style(s) of line breaking specified.
		/// </para>
		/// <para>
		/// Note that line breaks must explicitly be specified.
		/// </para>
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="s">The s.</param>
		/// <param name="x">The x.</param>
		/// <param name="y">The y.</param>
		public static void DrawTextFromPoint(this GraphicsContext context, IAttributedString s, float x, float y, float maxWidth = float.NaN)
		{
			// Empty strings draw nothing and skip measuring.
			if (!s.IsEmpty())
			{
				var alignment = s.GetHorizontalAlignment();
				var vAlignment = s.GetVerticalAlignment();
				// Measured with the drawing font and wrap width so that the offsets match what is
				// drawn.
				var size = WJOperatingSystem.TS.BoundingRectangle(s, true, maxWidth);
				var width = size.Width;
				var height = size.Height;
				float dx = TextDX(width, alignment);
				var xLeft = x - dx;
				var font = s.GetFont(true);
				var ascent = WJOperatingSystem.TS.Ascent(font);
				float dy = TextDY(height, ascent, vAlignment);
				var yTop = y - dy;

				DrawTextXY(context, s, xLeft, yTop, maxWidth);
			}
		}

		/// <param name="g"></param>
		/// <param name="texts">Should be alignment left and top already</param>
		public static void DrawTextLines(this GraphicsContext g,
			IEnumerable<IAttributedString> texts, float xLeft, float yTop, float maxWidth = float.NaN)
		{
			// Each line's measured height advances y, so the lines stack directly below one
			// another.
			float y = yTop;

			foreach (var oneText in texts)
			{

				
				// Alignment is forced to left/top for measuring and drawing, then put back, so
				// each string ends the loop with its own alignment.
				var oldVerticalAlignmentQ = oneText.VerticalAlignmentQ;
				var oldHorizontalAlignmentQ = oneText.HorizontalAlignmentQ;
				oneText.HorizontalAlignmentQ = HorizontalAlignmentEnum.Left;
				oneText.VerticalAlignmentQ = VerticalAlignmentEnum.Top;
				var bound = g.BoundingRectangle(oneText, true, maxWidth);
				var size = bound.Size;
				DrawTextFromPoint(g, oneText, xLeft, y, maxWidth);
				y += size.Height;
				oneText.HorizontalAlignmentQ = oldHorizontalAlignmentQ;
				oneText.VerticalAlignmentQ = oldVerticalAlignmentQ;
			}
		}

		/// <summary>
		/// The text as is when its wrapped height in the drawing font fits the rectangle; else a
		/// copy holding the longest leading part that fits. A first line taller than the
		/// rectangle is kept whole rather than dropped.
		/// </summary>
		public static IAttributedString TruncateForHeight(this IAttributedString s, RectangleF rect)
		{
			var ts = WJOperatingSystem.TS;
			// Empty text, or text whose wrapped height already fits, is returned unchanged without
			// a copy.
			if (s.IsEmpty() || ts.BoundingHeight(s, true, rect.Width) <= rect.Height)
			{
				return s;
			}
			var text = s.Text;
			var copy = new AttributedString(s);
			// Binary search on prefix length: good is a length taken to fit and bad a length known
			// not to. For length 10: 5 fits (good 5), 7 fails (bad 7), 6 fits (good 6), and the
			// loop stops.
			int good = 0;
			int bad = text.Length;
			while (good + 1 < bad)
			{
				var test = (good + bad) / 2;
				copy.SetTextWithoutClearingDrawingFontSize(text.Substring(0, test));
				if (ts.BoundingHeight(copy, true, rect.Width) <= rect.Height)
					good = test;
				else
					bad = test;
			}
			// No prefix of at least one character fit, which includes a one-character text, so the
			// untruncated original is returned.
			if (good == 0)
			{
				return s;
			}
			// The last trial may have been a failing length, so the winning prefix is set again.
			copy.SetTextWithoutClearingDrawingFontSize(text.Substring(0, good));
			return copy;
		}

		/// <summary>
		/// The point in rect that the text's alignments anchor to: left, centre or right across,
		/// top, centre or bottom down. Baseline text anchors to baselineY when one is given.
		/// </summary>
		public static PointF GetAlignmentPoint(this IAttributedString s, RectangleF rect, float baselineY = float.NaN)
		{
			// With rect X 10, width 100 and a multiplier of 0.5, x is 60.
			var x = rect.X + rect.Width * s.GetHorizontalAlignment().Multiplier();
			var vAlignment = s.GetVerticalAlignment();
			// NaN marks "no baseline given", and NaN never compares equal, so float.IsNaN is used.
			var y = (vAlignment == VerticalAlignmentEnum.Baseline && !float.IsNaN(baselineY))
				? baselineY
				: rect.Y + rect.Height * vAlignment.Multiplier();
			return new PointF(x, y);
		}

		/// <summary>
		/// The y of the first line's baseline when the text is drawn into rect by DrawTextFoo.
		/// </summary>
		public static float BaselineInRect(this IAttributedString s, RectangleF rect)
		{
			var anchor = s.GetAlignmentPoint(rect);
			var height = WJOperatingSystem.TS.BoundingRectangle(s, true, rect.Width).Height;
			var ascent = WJOperatingSystem.TS.Ascent(s.GetFont(true));
			// Subtracts the same TextDY from the same anchor as DrawTextFromPoint, giving the y it
			// passes to DrawTextXY.
			return anchor.Y - TextDY(height, ascent, s.GetVerticalAlignment());
		}

		public static void DrawTextFoo(this GraphicsContext context, IAttributedString s,
			RectangleF outerRect, float baselineY = float.NaN)
		{
			// Truncates to the rect's height, anchors by alignment, and wraps at the rect's width.
			var sTrunc = s.TruncateForHeight(outerRect);
			var alignmentPoint = sTrunc.GetAlignmentPoint(outerRect, baselineY);
			var width = outerRect.Width;
			DrawTextFromPoint(context, sTrunc, alignmentPoint.X, alignmentPoint.Y, width);
		}



		public static void DrawNinePatchBitmap(this GraphicsContext context, IBitmap bitmap, RectangleF targetRect, ThicknessF nonStretchThickness, Color? colorForAlphaImages)
		{
			context.DrawNinePatchBitmap(bitmap, targetRect.X, targetRect.Y, nonStretchThickness, targetRect.Size, colorForAlphaImages);
		}

		public static void DrawRectangle(this GraphicsContext context, RectangleF rect, Color color, float strokeWidth)
		{
			context.SetStrokeWidth(strokeWidth);
			// Edges are centred on the rect boundary and extend past the corners by half the
			// stroke, truncated. Stroke 5 gives adj 2, so the left edge runs from top - 2 to
			// bottom + 2.
			float adj = (int)(strokeWidth / 2);
			var left = rect.Left;
			var adjLeft = left - adj;
			var right = rect.Right;
			var adjRight = right + adj;

			var top = rect.Top;
			var adjTop = top - adj;
			var bottom = rect.Bottom;
			var adjBottom = bottom + adj;

			// The four edges go left, bottom, right, then top, each ending where the next begins,
			// and one DrawPath follows.
			context.DrawLine(left, adjTop, left, adjBottom, color);
			context.DrawLine(adjLeft, bottom, adjRight, bottom, color);
			context.DrawLine(right, adjBottom, right, adjTop, color);
			context.DrawLine(adjRight, top, adjLeft, top, color);
			context.DrawPath();
		}

		public static void DrawFilledRectangleSetsStrokeWidth(this GraphicsContext context, RectangleF rect, Color color)
		{
			// The fill is one horizontal line through the vertical centre with a stroke width
			// equal to the height. A rect at y 10 with height 20 becomes a 20-wide line at y 20,
			// spanning y 10 to 30. The stroke width stays changed on the context afterwards.
			var height = rect.Height;
			// A negative height only calls a debug hook; drawing continues with it.
			if (height < 0)
			{
				CommonDebug.InvalidOperationBreakpoint();
			}
			context.SetStrokeWidth(height);
			var left = rect.X;
			var right = rect.Right;
			var y = rect.Y + rect.Height / 2.0f;
			context.DrawLine(left, y, right, y, color);
			context.DrawPath();
		}

		public static void DrawFilledRectangleRequiresEmptyPath(this GraphicsContext context, RectangleF rect, Color color)
		{
			// In skia this always removes the last path, so I can't be in the middle of drawing one
			if (color.A > 0)
			{
				context.SaveState();
				DrawFilledRectangleSetsStrokeWidth(context, rect, color);
				context.RestoreState();
			}
		}
		public static void DrawFilledCircle(this GraphicsContext g, PointF point, float radius, Color color)
		{
			g.DrawFilledCircle(point.X, point.Y, radius, color);
		}

		public static void DrawAndFillRectangle(this GraphicsContext context, RectangleF rect,
			float strokeWidth, Color strokeColor, Color fillColor)
		{
			// The fill is inset by half the stroke so it meets the inner half of the centred
			// border; stroke 4 insets 2 on each side. The fill is drawn first so that the border
			// paints over it.
			float half = strokeWidth / 2;
			RectangleF fillerRect = rect.Inset(new ThicknessF(half));

			DrawFilledRectangleSetsStrokeWidth(context, fillerRect, fillColor);
			DrawRectangle(context, rect, strokeColor, strokeWidth);
		}
		public static void LineTo(this GraphicsContext g, PointF point)
		{
			g.LineTo(point.X, point.Y);
		}

		public static void MoveTo(this GraphicsContext g, PointF point)
		{
			g.MoveTo(point.X, point.Y);
		}
		public static void SetStrokeWidthCM(this GraphicsContext g, float widthCM)
		{
			// Converts centimetres to a width on the main screen; a result of 0 becomes 1 so that
			// a thin line still shows.
			var width = ScreenAdditions.ScreenCM(Screen.MainScreen, widthCM, true);
			if (width == 0)
			{
				width = 1;
			}
			g.SetStrokeWidth(width);
		}
		public static void DrawHorizontalGradient(this GraphicsContext g, Color startColor, Color endColor, RectangleF rect)
		{
			// Runs left to right across the rect and is skipped when both colours have alpha 0.
			if ((startColor.A > 0) || (endColor.A > 0))
			{
				var startPoint = rect.Location;
				var endPoint = startPoint.Plus(new PointF(rect.Width, 0));
				g.DrawLinearGradient(startColor, endColor, startPoint, endPoint, rect);
			}
		}

		public static void DrawVerticalGradient(this GraphicsContext g, Color startColor, Color endColor, RectangleF rect)
		{
			// Runs top to bottom down the rect and is skipped when both colours have alpha 0.
			if ((startColor.A > 0) || (endColor.A > 0))
			{
				var startPoint = rect.Location;
				var endPoint = startPoint.Plus(new PointF(0, rect.Height));
				g.DrawLinearGradient(startColor, endColor, startPoint, endPoint, rect);
			}
		}
	}
}
