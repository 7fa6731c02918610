/*
 * Default N-child family: every child is measured with the full internal size and arranged over
 * the whole internal rectangle, so the children overlap. The parent's own size is the available
 * width and height passed through the parent's unadjusted width and height settings. Subclasses
 * here override the measuring, sizing or arranging steps.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    public class DefaultMeasureFamilyN : MeasureFamilyN
    {
        public override void MeasureChildren(ILayoutNode node, SizeF internalAvailable)
        {
            foreach (ILayoutNode child in node.GetLayoutNodeChildren())
            {
                child.Measure(internalAvailable);
            }
        }

        public override void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, IEnumerable<ILayoutNode> children)
        {
            foreach (ILayoutNode child in children)
            {
                var rect = internalAvailable.ToRectangleF();
                child.Arrange(rect);
            }
        }

        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(ILayoutNode parent, SizeF internalAvailable)
        {
            // Converted to LinearMeasure so the parent's settings can act on it, then cast back to
            // float for the result.
            var width = parent.ApplyUnadjustedWidthSettings((LinearMeasure)internalAvailable.Width);
            var height = parent.ApplyUnadjustedHeightSettings((LinearMeasure)internalAvailable.Height);
            return new SizeF((float)width, (float)height);
        }
    }
}
