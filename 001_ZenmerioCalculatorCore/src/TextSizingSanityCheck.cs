/*
 * Checks a TextSizing implementation with a 20-point plain font and the string "Text": ascent,
 * descent, width and height must all be positive, and the bounding rectangle must match
 * BoundingWidth and BoundingHeight exactly.
 */
using System.Drawing;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
	/**
	 * Diagnose whether an implementation of TextSizing works; for testing or debugging purposes, not for production code.
	 */
	public static class TextSizingSanityCheck
	{
		public static bool SanityCheck (TextSizing ts)
		{
			// Starts true and each &= clears it on a failed check, so every check still runs
			// before the result returns.
			bool ok = true;
			var font = new PCLFont(fontSize: 20, bold: false, italic: false);
			float ascent = ts.Ascent (font);
			float descent = ts.Descent (font);
			bool ascentOK = ascent > 0;
			ok &= ascentOK;
			bool descentOK = descent > 0;
			ok &= descentOK;

			var text = new AttributedString ("Text", font, Color.Black, null);
			var rect = ts.BoundingRectangle(text);
			bool widthOK = rect.Width > 0;
			bool heightOK = rect.Height > 0;
			ok &= widthOK;
			ok &= heightOK;

			// Exact float equality, so the separate width and height calls must give the
			// rectangle's values to the bit.
			bool widthsOK = rect.Width == ts.BoundingWidth (text);
			bool heightsOK = rect.Height == ts.BoundingHeight (text);
			ok &= widthsOK;
			ok &= heightsOK;

			return ok;
		}
	}
}
