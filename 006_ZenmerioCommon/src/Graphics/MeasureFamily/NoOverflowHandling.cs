/*
 * Identity handling: every rectangle is returned unchanged, and SometimesAdjusts is false so the
 * row and column arrangers skip the combined-size call.
 */
using System;
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    internal class NoOverflowHandling : MeasureRowOverflowHandling
    {
        public override Func<RectangleF, RectangleF> GetRectangleMap(SizeF availableSize, SizeF combinedMeasuredSize)
        {
            return rect => rect;
        }
        public override bool SometimesAdjusts() => false;
    }
}
