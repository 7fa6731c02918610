using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    /// <summary>
    /// For elements with a single child: measuring goes to the child and the parent's size is derived from it,
    /// and arranging places that one child within the parent.
    /// </summary>
    public abstract class MeasureFamily1 : IMeasureFamily1
    {
        /// <summary>
        /// CompoundFM1 measures the child inside this call and returns the parent's size, so the
        /// child's Measured is set on return.
        /// </summary>
        public abstract SizeF MeasureTree(SizeF internalAvailable, ILayoutNode child);

        public abstract void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, ILayoutNode child);
    }
}
