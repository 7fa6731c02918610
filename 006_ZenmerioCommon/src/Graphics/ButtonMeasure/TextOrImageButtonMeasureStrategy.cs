/*
 * Measures a button by its text size and falls back to its background bitmap size when the text
 * has no area.
 */
namespace Zenmerio.Common.Graphics.ButtonMeasure {
    using System.Drawing;

    public class TextOrImageButtonMeasureStrategy : ButtonMeasureStrategy {
        // Assume text is there if you request non-zero width.

        public override SizeF DoUnadjustedMeasure(ButtonElement button, SizeF available) {
            var textSize = button.TextSize(available);
            SizeF result;
            // Both sides must be positive; a 0 by 20 text size still falls back to the bitmap.
            if (textSize.Width > 0 && textSize.Height > 0) {
                result = textSize;
            } else {
                result = button.BackgroundBitmapSize(available);
            }
            return result;
        }

        public override bool MeasuresSelf() {
            return true;
        }

    }
}
