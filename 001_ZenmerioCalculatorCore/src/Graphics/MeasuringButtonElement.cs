/*
 * Sizes a button to fit its attributed text: the text's bounding-rectangle size plus the padding's
 * linear size, converted to SizeL, and reports true from MeasuresSelf.
 */
using System;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics
{
    public class MeasuringButtonElement : ButtonElement
    {
        public MeasuringButtonElement(AttributedString attributedText, string bitmapPath, Action pressAction = null, string foregroundImagePath = null) :base (attributedText, bitmapPath, pressAction, foregroundImagePath)
        {

        }

        public override SizeL DoUnadjustedMeasure(SizeF internalAvailable)
        {
            // measures in terms of text it needs and padding it needs
            var text = AttributedText;
            var textSize = TextSizingAdditions.BoundingRectangle(Settings.TS, text).Size;
            var paddingSize = TextPadding.LinearSize();
            // The padding's linear size is added to the text size first, so ToSizeL converts the
            // combined total once.
            var totalSize = (textSize).Plus(paddingSize);
            var result = totalSize.ToSizeL();
            return result;
        }
        public override bool MeasuresSelf()
        {
            return true;
        }
    }
}
