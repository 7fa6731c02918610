/*
 * Scales child rectangles horizontally when the combined content is wider than the available
 * width, and clips them vertically to the available height.
 */
using System;
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    internal class ProportionalWidthOverflowHandling : MeasureRowOverflowHandling
    {
        public override Func<RectangleF, RectangleF> GetRectangleMap(SizeF availableSize, SizeF combinedMeasuredSize)
        {
            var availableHeight = availableSize.Height;

            // Zero content width returns the identity, which avoids dividing by zero and also
            // skips the vertical clip.
            if (combinedMeasuredSize.Width == 0)
            {
                return rect => rect;
            }

            var ratio = availableSize.Width / combinedMeasuredSize.Width;

            // Content fits across, so x is untouched and only the 0 to availableHeight clip
            // applies.
            if (ratio >= 1)
            {
                return rect => rect.IntersectY(0, availableHeight);
            }
            else
            {
                // Example: available 150 and content 300 give ratio 0.5, halving rectangles along
                // x.
                return rect => rect.TimesXY(ratio, 1, true).IntersectY(0, availableHeight);
            }
        }
    }
}
