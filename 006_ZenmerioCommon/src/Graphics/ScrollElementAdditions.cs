/*
 * Gives the measured or arranged size of a scroll element minus its native scroller padding.
 * ScrollContentElement uses these as the visible area of its scroll parent. The padding thickness
 * is collapsed to a size with LinearSize before it is subtracted.
 */
#region
using System.Drawing;
#endregion
namespace Zenmerio.Common.Graphics
{
    public static class ScrollElementAdditions
    {
        public static SizeF GetNativeScrollerSize(this ScrollElement scroll)
        {
            var returnMe = scroll.GetNativeScrollerPadding().LinearSize();
            return returnMe;
        }
        public static SizeF MeasuredSizeWithScrollersSubtracted(this ScrollElement scroll)
        {
            var inner = scroll.Measured;
            var offset = scroll.GetNativeScrollerSize();
            var measured = inner.Minus(offset);
            return measured;
        }
        public static SizeF ArrangedSizeWithScrollersSubtracted(this ScrollElement scroll)
        {
            // Reads the arranged size, so before arranging the result depends on what GetArranged
            // returns.
            SizeF scrollParentSize = scroll.GetArranged().Size;
            var scrollerPadding = scroll.GetNativeScrollerPadding();
            var arranged = scrollParentSize.Minus(scrollerPadding.LinearSize());
            return arranged;
        }
    }
}
