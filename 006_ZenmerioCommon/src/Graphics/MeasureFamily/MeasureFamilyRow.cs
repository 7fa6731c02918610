/*
 * Places N children left to right. It mirrors MeasureFamilyColumn with the axes swapped: each
 * child follows the previous one after a spacer gap and is aligned vertically inside the internal
 * height. Its rectangle goes through the overflow map before Arrange. Afterwards every child moves
 * right by the horizontal-alignment share of any leftover width. Measuring and the parent's own
 * size come from the inherited sizer and combiner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    public class MeasureFamilyRow : MeasureFamilyFromFunctions
    {
        /// <summary>
        /// Decides how child rectangles are remapped when the row is wider or narrower than the
        /// space; set only by the constructor.
        /// </summary>
        public MeasureRowOverflowHandling WidthOverflow { get; private set; }

        public VerticalAlignmentEnum ChildVerticalAlignment { get; set; }

        /// <summary>
        /// Aligns the whole row inside the internal width; ChildVerticalAlignment aligns each child
        /// within the height.
        /// </summary>
        public HorizontalAlignmentEnum ContentHorizontalAlignment { get; set; }

        public MeasureFamilyRow(Func<SizeF, ILayoutNode, int, int, SizeF> sizer, Func<SizeF, int, int, float> spacer, Func<SizeF, IEnumerable<SizeF>, SizeF> combiner, HorizontalAlignmentEnum contentHorizontalAlignment, VerticalAlignmentEnum childVerticalAlignment, MeasureRowOverflowHandling widthOverflowHandling) : base(sizer, spacer, combiner)
        {
            ContentHorizontalAlignment = contentHorizontalAlignment;
            ChildVerticalAlignment = childVerticalAlignment;

            WidthOverflow = widthOverflowHandling;
        }

        public override void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, IEnumerable<ILayoutNode> children)
        {
            float contentWidth = 0;
            int i = 0;
            int n = children.Count();
            var spacerF = this.Spacer;
            float internalWidth = internalAvailable.Width;
            float internalHeight = internalAvailable.Height;

            var overflow = this.WidthOverflow;

            // Built only when the handling can adjust. The combiner gets width 100000 so the
            // result describes the row's content width rather than being bound to the available
            // width.
            var proportion = overflow.SometimesAdjusts() ?
            overflow.GetRectangleMap(internalAvailable,
                DoUnadjustedMeasureSelfAfterMeasuringChildren(parent,
                    new SizeF(100000, internalHeight))) :
            ((Func<RectangleF, RectangleF>)(rect => rect));

            foreach (ILayoutNode child in children)
            {
                // The spacer receives the index of the current child.
                float spacer = spacerF(internalAvailable, i, n);
                contentWidth = contentWidth + spacer;

                var measured = child.Measured;
                var width = measured.Width;
                var height = measured.Height;

                var verticalChildAlignmentMultiplier = VerticalAlignmentAdditions.Multiplier(ChildVerticalAlignment);

                var childY =
                (internalHeight - height).MultiplyAndRound(verticalChildAlignmentMultiplier);
                
                var preRect = new RectangleF(contentWidth, childY,width, height);

                // With ProportionalWidth, available width 100 and content 200 give ratio 0.5, so
                // the rectangle is scaled along x by 0.5 and clipped to the internal height.
                var rect = proportion(preRect);

                child.Arrange(rect);

                // contentWidth advances by the unmapped width, so the leftover below is measured
                // against natural content size.
                contentWidth = contentWidth + width;
                i++;
            }

            var offsetX = (internalWidth - contentWidth);
            
            var horizontalContentAlignmentMultiplier = HorizontalAlignmentAdditions.Multiplier(ContentHorizontalAlignment);
            float b = offsetX * (horizontalContentAlignmentMultiplier);
            // Only a positive shift is applied; content wider than the space stays left-aligned.
            if (b > 0)
            {
                var translate = new PointF(b, 0);
                foreach (ILayoutNode child in children)
                {
                    ((IElement)child).TranslateArranged(translate);
                }
            }
        }
    }
}
