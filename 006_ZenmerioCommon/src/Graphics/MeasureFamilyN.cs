/*
 * The abstract base for multi-child layout families. Subclasses supply all three steps: measuring
 * the children, deriving the parent's unadjusted size from them, and arranging the children within
 * the internal size.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    /// <summary>
    /// Full control for writing your own functions.
    /// </summary>
    public abstract class MeasureFamilyN : IMeasureFamilyN
    {
        public abstract void MeasureChildren(ILayoutNode node, SizeF internalAvailable);

        public abstract void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, System.Collections.Generic.IEnumerable<ILayoutNode> children);

        public abstract SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(ILayoutNode parent, SizeF internalAvailable);
    }
}
