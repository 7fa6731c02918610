using System;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common
{
	public static class IAttributedStringAdditions
	{
		public static bool IsEmpty(this IAttributedString s)
		{
			return string.IsNullOrEmpty(s.Text);
		}

		/// <summary>
		/// Text to draw: not empty, in a colour that is not fully transparent.
		/// </summary>
		public static bool HasDrawableText(this IAttributedString s)
		{
			return s != null && !s.IsEmpty() && s.GetTextColor().A > 0;
		}

		/// <summary>
		/// The font as set, without any fitted drawing size.
		/// </summary>
		public static CommonFont GetFont(this IAttributedString s)
		{
			return s.GetFont(false);
		}

		public static HorizontalAlignmentEnum GetHorizontalAlignment(this IAttributedString s)
		{
			return s.GetAttributes(false)?.HorizontalAlignmentQ ?? LastResorts.HorizontalAlignment;
		}

		public static VerticalAlignmentEnum GetVerticalAlignment(this IAttributedString s)
		{
			return s.GetAttributes(false)?.VerticalAlignmentQ ?? LastResorts.VerticalAlignment;
		}

		/// <summary>
		/// Sets each alignment that the string does not have yet; one it has stays.
		/// </summary>
		public static void SetAlignmentIfAbsent(this IAttributedString s, HorizontalAlignmentEnum horizontal, VerticalAlignmentEnum vertical)
		{
			var attributes = s.GetAttributes(true);
			if (!attributes.HorizontalAlignmentQ.HasValue)
			{
				attributes.HorizontalAlignmentQ = horizontal;
			}
			if (!attributes.VerticalAlignmentQ.HasValue)
			{
				attributes.VerticalAlignmentQ = vertical;
			}
		}

		/// <summary>
		/// Whether the text, in its drawing font, fits within width without wrapping.
		/// </summary>
		public static bool IsSingleLine(this IAttributedString s, float width)
		{
			return TextSizing.Current.BoundingWidth(s, true) <= width;
		}

		static bool FitsSingleLine(IAttributedString s, SizeF available, float pointSize)
		{
			s.SetDrawingFontSize(pointSize);
			var size = TextSizing.Current.BoundingSize(s, true);
			return size.Width <= available.Width && size.Height <= available.Height;
		}

		static bool FitsWrapped(IAttributedString s, SizeF available, float pointSize)
		{
			s.SetDrawingFontSize(pointSize);
			return TextSizing.Current.BoundingHeight(s, true, available.Width) <= available.Height;
		}

		/// <summary>
		/// The largest whole size from low to high for which fits holds, found by halving over
		/// at most maxDepth steps; low when none fits.
		/// </summary>
		static float LargestFitting(float low, float high, int maxDepth, Func<float, bool> fits)
		{
			if (fits(high))
			{
				return high;
			}
			float good = low;
			float bad = high;
			for (int depth = 0; depth < maxDepth && good + 1 < bad; depth++)
			{
				var test = (float)Math.Floor((good + bad) / 2);
				if (fits(test))
				{
					good = test;
				}
				else
				{
					bad = test;
				}
			}
			return good;
		}

		/// <summary>
		/// Sets the drawing font size to the largest whole size at which the text fits available
		/// on one line: at most maxFontSize (NaN: the font's own size, so text only shrinks), at
		/// least minimumFontSize (null: 1).
		/// </summary>
		public static void ComputeSingleLineDrawingFontSize(this IAttributedString s, SizeF available,
			float? minimumFontSize = null, float maxFontSize = float.NaN, int maxDepth = 10)
		{
			var high = float.IsNaN(maxFontSize) ? s.GetFont(false).GetPointSize() : maxFontSize;
			var low = Math.Min(minimumFontSize ?? 1, high);
			var size = LargestFitting(low, high, maxDepth, p => FitsSingleLine(s, available, p));
			s.SetDrawingFontSize(size);
		}

		/// <summary>
		/// Sets the drawing font size so the text fits available, wrapping when it must. Text that
		/// fits on one line at its font size times singleLineShrinkRatio stays on one line,
		/// shrunk no further than that; otherwise the largest size from minimumFontSize to the
		/// font's size whose wrapped height fits is taken.
		/// </summary>
		public static void ComputeDrawingFontSize(this IAttributedString s, SizeF available,
			int minimumFontSize = 1, float singleLineShrinkRatio = 1, int maxDepth = 10)
		{
			var fontSize = s.GetFont(false).GetPointSize();
			var shrunk = (fontSize * singleLineShrinkRatio).RoundToFloat();
			if (FitsSingleLine(s, available, fontSize))
			{
				s.SetDrawingFontSize(fontSize);
			}
			else if (singleLineShrinkRatio < 1 && FitsSingleLine(s, available, shrunk))
			{
				s.ComputeSingleLineDrawingFontSize(available, shrunk, fontSize, maxDepth);
			}
			else
			{
				var low = Math.Min(minimumFontSize, fontSize);
				var size = LargestFitting(low, fontSize, maxDepth, p => FitsWrapped(s, available, p));
				s.SetDrawingFontSize(size);
			}
		}

		/// <summary>
		/// The vertical extent, from the top of the ascent to the bottom of the descent, of the
		/// first line when the text is drawn into rect.
		/// </summary>
		public static IntervalF GetRenderedYInterval(this IAttributedString s, RectangleF rect)
		{
			var font = s.GetFont(true);
			var ascent = WJOperatingSystem.TS.Ascent(font);
			return new IntervalF(s.BaselineInRect(rect) - ascent, ascent + WJOperatingSystem.TS.Descent(font));
		}

		/// <summary>
		/// The cursor index for x in single-line text, with the squared distance from x to the
		/// text's horizontal extent (0 inside it).
		/// </summary>
		public static TouchToCursorInfo SingleLineCursorIndexForX(this AttributedString s, float x)
		{
			var width = WJOperatingSystem.TS.BoundingWidth(s);
			var outside = x < 0 ? -x : Math.Max(0, x - width);
			return TouchToCursorInfos.Get(Calculator.Core.Graphics.AttributedStringAdditions.SingleLineCursorIndexForX(s, x),
				outside * outside);
		}
	}
}
