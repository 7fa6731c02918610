/*
 * A single-child measure family. Measuring lets the child measure within the available size, then
 * combines that size with the child's measured size through GetMyMeasured. Arranging hands parent
 * and child to the arrange strategy.
 */
using System;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    internal class CompoundFM1 : MeasureFamily1
    {
        IChildArrangeStrategy ChildArrange { get; set; }

        internal CompoundFM1(IChildArrangeStrategy childArrange, Func<SizeF, SizeF, SizeF> getMyMeasured)
        {
            GetMyMeasured = getMyMeasured; ChildArrange = childArrange;
        }

        public Func<SizeF, SizeF, SizeF> GetMyMeasured { get; set; }

        public override SizeF MeasureTree(SizeF internalAvailable, ILayoutNode child)
        {
            child.Measure(internalAvailable);
            var measuredChild = child.Measured;
            return GetMyMeasured(internalAvailable, measuredChild);
        }

        /// <summary>
        /// Both nodes are cast to ILayout, so a node that does not implement it throws
        /// InvalidCastException here.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, ILayoutNode child) =>
            ChildArrange.ArrangeChild((ILayout)parent, (ILayout)child);
    }
}
