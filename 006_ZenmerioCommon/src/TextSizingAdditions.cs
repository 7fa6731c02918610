using System;
using System.Drawing;

namespace Zenmerio.Common
{
	/// <summary>
	/// Text measurement for layout: the raw platform measures rounded up to whole units, so a
	/// box sized from them never clips the text.
	/// </summary>
	public static class TextSizingAdditions
	{
		public static float Ascent(this TextSizing ts, CommonFont font)
		{
			return (float)Math.Ceiling(ts.RawAscent(font));
		}

		public static float Descent(this TextSizing ts, CommonFont font)
		{
			return (float)Math.Ceiling(ts.RawDescent(font));
		}

		/// <summary>
		/// The raw rectangle grown outwards to whole units: left and top rounded down, right and
		/// bottom rounded up. For example, 0.5, -10.2, 20.1 by 12 gives 0, -11, 21 by 13.
		/// </summary>
		public static RectangleF BoundingRectangle(this TextSizing ts, IAttributedString s, bool useDrawingFont = false, float maxWidth = float.NaN)
		{
			var raw = ts.RawBoundingRectangle(s, useDrawingFont, maxWidth);
			var left = (float)Math.Floor(raw.Left);
			var top = (float)Math.Floor(raw.Top);
			var right = (float)Math.Ceiling(raw.Right);
			var bottom = (float)Math.Ceiling(raw.Bottom);
			return new RectangleF(left, top, right - left, bottom - top);
		}

		public static SizeF BoundingSize(this TextSizing ts, IAttributedString s, bool useDrawingFont = false, float maxWidth = float.NaN)
		{
			return ts.BoundingRectangle(s, useDrawingFont, maxWidth).Size;
		}

		public static float BoundingWidth(this TextSizing ts, IAttributedString s, bool useDrawingFont = false, float maxWidth = float.NaN)
		{
			return ts.BoundingRectangle(s, useDrawingFont, maxWidth).Width;
		}

		public static float BoundingHeight(this TextSizing ts, IAttributedString s, bool useDrawingFont = false, float maxWidth = float.NaN)
		{
			return ts.BoundingRectangle(s, useDrawingFont, maxWidth).Height;
		}
	}
}
