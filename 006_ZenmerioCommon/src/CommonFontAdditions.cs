/*
 * Extension helpers for CommonFont check that the size is sane, put LastResorts.Font in place of
 * null, derive a stroke width from the point size and shrink a font to fit a height. The file also
 * has a CommonFont subclass whose bold, italic and size fields can be set after construction.
 */
namespace Zenmerio.Common
{
    public static class CommonFontAdditions
    {
        /// <summary>
        /// A font with a finite, positive point size.
        /// </summary>
        public static bool IsSane(this CommonFont font)
        {
            var size = font.GetPointSize();
            return !float.IsNaN(size) && !float.IsInfinity(size) && size > 0;
        }

        public static CommonFont NotNull(this CommonFont font)
        {
            // Passes LastResorts.Font as the fallback to the two-argument NotNull overload.
            return font.NotNull(LastResorts.Font);
        }

        public static CommonFont MutableNotNull(this CommonFont font)
        {
            var result = font.NotNull();
            return new CommonFont(result);
        }

        public static float GetProportionalLineStrokeWidth(this CommonFont font, float proportion = 1.0f)
        {
            // Scales the point size: a 12-point font gives 12 * 0.11 + 0.5 = 1.82 before
            // RoundToFloat.
            var result = (font.GetPointSize() * .11f + 0.5f).RoundToFloat();
            return result;
        }

        public static CommonFont ShrinkToFitHeight(this CommonFont font, float height)
        {
            var sizing = TextSizing.Current;
            var totalHeight = sizing.Ascent(font) + sizing.Descent(font);
            CommonFont result = font;
            // This only ever shrinks: a height of zero or less, or a font that already fits,
            // returns the same font object.
            if (totalHeight > height && height > 0)
            {
                // Example: point size 16, ascent plus descent 20 and height 15 give 16 * 15 / 20 =
                // 12; the int cast cuts off any fraction.
                int newPointSize = (int)(font.GetPointSize() * height / totalHeight);
                result = font.FontWithSize(newPointSize);
            }
            return result;
        }
    }

    public class MutableCoreFont: CommonFont
    {
        public MutableCoreFont() : this(-1f, false, false)
        {
        }

        public MutableCoreFont(float pointSize, bool bold = false, bool italic = false): base(pointSize, bold, italic)
        {
        }

        public MutableCoreFont(CommonFont otherFont)
        {
            DeepCopyIvarsFrom(otherFont);
        }

        public void SetBold(bool value)
        {
            _Bold = value;
        }

        public void SetItalic(bool value)
        {
            _Italic = value;
        }

        public void SetPointSize(float value)
        {
            _PointSize = value;
        }
    }
}
