/*
 * Shared single instances of the two overflow handlings, so callers pick identity or
 * proportional-width remapping without constructing one.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    public static class OverflowHandlings
    {
        
        public static MeasureRowOverflowHandling None { get; } = new NoOverflowHandling();

        public static MeasureRowOverflowHandling ProportionalWidth { get; } = new ProportionalWidthOverflowHandling();
    }
}
