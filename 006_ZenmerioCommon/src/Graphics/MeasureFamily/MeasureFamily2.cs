/*
 * Base for two-child strategies: MeasureTree measures the pair and returns the parent's size, and
 * UnadjustedArrangeChildren places them from their Measured sizes.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    internal abstract class MeasureFamily2 : IMeasureFamily2
    {
        public abstract SizeF MeasureTree(SizeF internalAvailable, ILayoutNode child1, ILayoutNode child2);

        public abstract void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, ILayoutNode child1, ILayoutNode child2);
    }
}
