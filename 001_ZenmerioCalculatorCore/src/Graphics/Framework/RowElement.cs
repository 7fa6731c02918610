/*
 * A list element that lays out its children side by side. It sizes itself through
 * IElementAdditions.MeasureSelfAsRowAfterMeasuringChildren. It then places each child in a slot
 * whose pixel width is the child's measured width rounded up.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics;


namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public class RowElement<TChild> : ListElement<TChild>
        where TChild : IElement
    {
        public RowElement(List<TChild> children)
            : base(children)
        {
        }
        public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
        {
            var result = IElementAdditions.MeasureSelfAsRowAfterMeasuringChildren(this, available);
            return result;
        }

        public override void UnadjustedArrangeChildren(System.Drawing.SizeF internalSize)
        {
            var children = this.Children;
            var children_IElement = children as IEnumerable<IElement>;
            // Interface covariance lets the typed child list be passed as IEnumerable<ILayout>
            // without copying it.
            IEnumerable<ILayout> children_ILayout = children_IElement;
            // Ceiling keeps a child from losing a fractional pixel. For example, a measured width
            // of 12.3 gets a 13-pixel slot.
            var widths = children.Select(child => (int)Math.Ceiling(child.Measured.Width)).ToList();

            IElementAdditions.ArrangeChildrenInRowPixels(this, children_ILayout, widths);
        }
    }
}
