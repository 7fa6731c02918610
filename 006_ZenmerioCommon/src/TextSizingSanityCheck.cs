/*
 * Checks that a TextSizing gives plausible metrics for a font of size 20: positive ascent and
 * descent, a positive bounding box for "Text", and width and height exactly equal to the separate
 * BoundingWidth and BoundingHeight results.
 */
namespace Zenmerio.Common
{
    public static class TextSizingSanityCheck
    {
        public static bool SanityCheck(TextSizing ts)
        {
            // Each check ANDs in 1 or 0, so one failure leaves 0 and the method returns false.
            int passed = 1; // booleans need to be anded onto this.
            CommonFont f = new CommonFont(20.0f, false, false);
            float ascent = ts.Ascent(f);
            float descent = ts.Descent(f);
            passed &= (ascent > 0f ? 1 : 0);
            passed &= (descent > 0f ? 1 : 0);
            AttributedString s = new AttributedString("Text", f, System.Drawing.Color.Black);
            System.Drawing.RectangleF bounds = ts.BoundingRectangle(s, false);
            passed &= (bounds.Width > 0f ? 1 : 0);
            passed &= (bounds.Height > 0f ? 1 : 0);
            passed &= (bounds.Width == ts.BoundingWidth(s, false) ? 1 : 0);
            passed &= (bounds.Height == ts.BoundingHeight(s, false) ? 1 : 0);
            return passed > 0;
        }
    }
}
