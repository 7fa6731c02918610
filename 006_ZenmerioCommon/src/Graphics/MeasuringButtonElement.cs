/*
 * A button element that measures itself from its attributed text plus the text padding. When that
 * padded text size is empty in either dimension, it falls back to the background bitmap's size.
 */
using System;

using Zenmerio.Common.Maths;

using System.Drawing; 

namespace Zenmerio.Common.Graphics {
	/// <summary>
	/// This class is an image with some padding and possible foreground text or image.
	/// </summary>
	public class MeasuringButtonElement : ButtonElement {

		public MeasuringButtonElement(AttributedString attributedText, string bitmapPath, Action pressAction = null, string foregroundImagePath = null) 
            : base(null, ButtonModels.Create(attributedText, bitmapPath, pressAction, foregroundImagePath), ButtonMeasureStrategies.TextOrImage) {
			
		}

        /// <summary>
        /// Measures the text's bounding rectangle through the operating system's font context, then
        /// adds the padding's linear size.
        /// </summary>
        SizeF TextSize(SizeF internalAvailable) { 
			IAttributedString at = AttributedText;
			var fontContext = WJOperatingSystem.TS;
			SizeF rSize = TextSizingAdditions.BoundingRectangle(fontContext, at, false, float.NaN).Size;

			SizeF plusPadding = GetTextPadding().LinearSize();
            SizeF total = rSize.Plus(plusPadding);
			return total;
		}

		public override SizeF DoUnadjustedMeasure(SizeF internalAvailable) { 
			SizeF size1 = TextSize(internalAvailable); 
            // Uses the padded text size only when both its width and height are positive;
            // otherwise it uses the bitmap size for the same available space.
            return (size1.Width > 0.0f && size1.Height > 0.0f) ? size1 : BackgroundBitmapSize(internalAvailable);
		}

		public override bool MeasuresSelf() {
			return true;
		}		
		
	}
	
}
