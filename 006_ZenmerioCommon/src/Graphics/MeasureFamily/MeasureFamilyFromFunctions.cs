/*
 * Base for N-child families driven by three delegates. Sizer measures each child, given the
 * available size, the node, and what Sizers.Ask shows as an index. Combiner turns the available
 * size and the children's Measured sizes into the parent's size. Spacer is only stored here, for
 * subclasses to use when arranging. MeasureChildren must run before
 * DoUnadjustedMeasureSelfAfterMeasuringChildren, which only reads stored sizes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    public abstract class MeasureFamilyFromFunctions : DefaultMeasureFamilyN
    {
        public Func<SizeF, ILayoutNode, int, int, SizeF> Sizer { get; set; }

        public Func<SizeF, int, int, float> Spacer { get; set; }
        public Func<SizeF, IEnumerable<SizeF>, SizeF> Combiner { get; set; }

        public MeasureFamilyFromFunctions(Func<SizeF, ILayoutNode, int, int, SizeF> sizer, Func<SizeF, int, int, float> spacer, Func<SizeF, IEnumerable<SizeF>, SizeF> combiner)
        {
            Sizer = sizer;
            Spacer = spacer;
            Combiner = combiner;
        }

        public override void MeasureChildren(ILayoutNode node, SizeF internalAvailable)
        {
            var sizer = Sizer;
            // Passes the sizer to the node, which runs it over its children.
            node.MeasureChildrenWithSizer(sizer, internalAvailable);
        }

        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(ILayoutNode parent, SizeF internalAvailable)
        {
            var combiner = Combiner;
            // The Select is lazy, so Measured values are read when the combiner enumerates them,
            // not here.
            var enumerable = parent.GetLayoutNodeChildren().Select(c => c.Measured);
            return combiner(internalAvailable, enumerable);
        }
    }
}
