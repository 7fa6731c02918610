/*
 * Wraps another two-child strategy and swaps its children for both measuring and arranging, so
 * whatever role the inner strategy gives its first child goes to the second child instead. The
 * same swap must apply in both calls, because arranging relies on the sizes measured in that
 * order.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    internal class ReversingFM2 : MeasureFamily2
    {
        public IMeasureFamily2 InnerStrategy { get; set; }

        public ReversingFM2(IMeasureFamily2 inner)
        {
            this.InnerStrategy = inner;
        }

        public override SizeF MeasureTree(SizeF internalAvailable, ILayoutNode child1, ILayoutNode child2)
        {
            return InnerStrategy.MeasureTree(internalAvailable, child2, child1);
        }

        public override void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, ILayoutNode child1, ILayoutNode child2)
        {
            InnerStrategy.UnadjustedArrangeChildren(internalAvailable, parent, child2, child1);
        }
    }
}
