/*
 * Measures a button by its background bitmap size alone, ignoring text, and reports that it
 * measures itself.
 */
namespace Zenmerio.Common.Graphics.ButtonMeasure {
    using System.Drawing;

    public class BackgroundImageButtonMeasureStrategy : ButtonMeasureStrategy {
        public override SizeF DoUnadjustedMeasure(ButtonElement button, SizeF available) {
            return button.BackgroundBitmapSize(available);
        }

        public override bool MeasuresSelf() {
            return true;
        }
    }
}
