/*
 * Remaps child rectangles by comparing the available size with the content's combined measured
 * size; SometimesAdjusts lets callers skip building the map.
 */
using System;
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    public abstract class MeasureRowOverflowHandling
    {
        public abstract Func<RectangleF, RectangleF> GetRectangleMap(SizeF availableSize, SizeF combinedMeasuredSize);

        /// <summary>
        /// Row and column arrangers only compute the combined size when this returns true.
        /// </summary>
        public virtual bool SometimesAdjusts() => true;
    }
}
