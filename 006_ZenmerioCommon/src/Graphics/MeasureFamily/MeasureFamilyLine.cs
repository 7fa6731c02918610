/*
 * An abstract measure family that measures a line of children using injected functions. A sizer
 * gives each child its available size from the parent's internal available size, the child's index
 * and the child count. Each child is measured with that size. A combiner then turns the parent's
 * default children into the parent's own size. A spacer function is also held.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Collections;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    internal abstract class MeasureFamilyLine : DefaultMeasureFamilyN
    {
        public MeasureFamilyLine(
            Func<SizeF, IElement, int, int, SizeF> sizer,
            Func<SizeF, int, int, float> spacer,
            Func<SizeF, IEnumerable<IElement>, SizeL> combiner
            )
		: base()
        {
            Sizer = sizer;
            Spacer = spacer;
            Combiner = combiner;
        }

        public Func<SizeF, IElement, int, int, SizeF> Sizer { get; set;}

        public Func<SizeF, int, int, float>  Spacer { get; set;}

        public Func<SizeF, IEnumerable<IElement>, SizeL>  Combiner { get; set;}

        /// <summary>
        /// The node must be an IElement. Children are measured in enumeration order, e.g. with
        /// three children the sizer sees indexes 0, 1 and 2, each with count 3.
        /// </summary>
        public override void MeasureChildren(ILayoutNode node, SizeF internalAvailable)
        {
            var element = (IElement)node;
            var children = element.GetDefaultChildren();
            var sizer = Sizer;
            var iCount = 0;
            var nCell = children.Count();
            foreach (var child in children)
            {
                var childAvailable = sizer(internalAvailable, child, iCount, nCell);
                child.Measure(childAvailable);
                ++iCount;
            }
        }

        /// <summary>
        /// Allows subclasses to compute size after calling Measure on children.
        /// </summary>
        /// <param name="internalAvailable">Internal available.</param>
        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(ILayoutNode node, SizeF internalAvailable)
        {
            // The combiner receives the same default children and the internal available size. Its
            // SizeL result is returned as a SizeF, which requires a conversion from SizeL.
            var parent = (IElement)node;
            var combiner = Combiner;
            var children = parent.GetDefaultChildren();
            var result = combiner(internalAvailable, children);
            return result;
        }
    }
}
