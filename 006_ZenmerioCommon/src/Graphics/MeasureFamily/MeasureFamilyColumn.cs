/*
 * Stacks N children top to bottom. Measuring and the parent's own size come from the sizer and
 * combiner delegates inherited from MeasureFamilyFromFunctions. Arranging places each child below
 * the previous one after a spacer gap and aligns it horizontally, or stretches it to the full
 * width. Each rectangle passes through the overflow map before Arrange. Finally all children move
 * down by the vertical-alignment share of any leftover height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    public class MeasureFamilyColumn : MeasureFamilyFromFunctions
    {
        /// <summary>
        /// Chooses how child rectangles are remapped when content and space differ; it can only be
        /// set in the constructor.
        /// </summary>
        public MeasureRowOverflowHandling HeightOverflow { get; private set; }

        /// <summary>
        /// Aligns the whole block of children inside the internal height, rather than each child on
        /// its own.
        /// </summary>
        public VerticalAlignmentEnum ContentVerticalAlignment { get; set; }

        public HorizontalAlignmentEnum ChildHorizontalAlignment { get; set; }

        /// <summary>
        /// When true, every child is arranged at the full internal width whatever its measured
        /// width, which makes its x offset 0.
        /// </summary>
        public bool ExpandChildWidthToFill { get; set; }

        public MeasureFamilyColumn(Func<SizeF, ILayoutNode, int, int, SizeF> sizer, Func<SizeF, int, int, float> spacer, Func<SizeF, IEnumerable<SizeF>, SizeF> combiner, VerticalAlignmentEnum contentVerticalAlignment, HorizontalAlignmentEnum childHorizontalAlignment, MeasureRowOverflowHandling heightOverflowHandling, bool expandChildWidthToFill) : base(sizer, spacer, combiner)
        {
            ChildHorizontalAlignment = childHorizontalAlignment;
            ContentVerticalAlignment = contentVerticalAlignment;
            HeightOverflow = heightOverflowHandling;
            ExpandChildWidthToFill = expandChildWidthToFill;
        }

        public override void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, IEnumerable<ILayoutNode> children)
        {
            float contentHeight = 0;
            int i = 0;
            int n = children.Count();
            var spacerF = this.Spacer;
            float internalWidth = internalAvailable.Width;
            float internalHeight = internalAvailable.Height;

            var overflow = this.HeightOverflow;

            // A map is built only when the handling can adjust. The combiner then gets width
            // 100000 in place of the internal width, and the result is used as the content size;
            // otherwise the identity skips the combiner call.
            var proportion = overflow.SometimesAdjusts() ?
            overflow.GetRectangleMap(internalAvailable, 
                DoUnadjustedMeasureSelfAfterMeasuringChildren(parent, 
                    new SizeF(100000, internalHeight))):
            ((Func<RectangleF, RectangleF>)(rect => rect));

            var expand = this.ExpandChildWidthToFill;

            foreach (ILayoutNode child in children)
            {
                // The spacer is called with the child's index, so an index-dependent spacer sees
                // each child's position.
                float spacer = spacerF(internalAvailable, i, n);
                // The gap comes before each child, including the first. With Constant(5) and two
                // children 10 tall, the tops are 5 and 20 and contentHeight ends at 30.
                contentHeight = contentHeight + spacer;
                var measured = child.Measured;
                var childWidth = expand ? internalAvailable.Width : measured.Width;
                var childHeight = measured.Height;

                var horizontalChildAlignmentMultiplier = HorizontalAlignmentAdditions.Multiplier(ChildHorizontalAlignment);
                // Leftover width times the alignment multiplier, rounded, gives the child's left
                // edge.
                var childX = (internalWidth - childWidth).MultiplyAndRound(horizontalChildAlignmentMultiplier);

                var rect = new RectangleF(childX, contentHeight,
                    childWidth, childHeight);

                // Only the arranged rectangle is remapped; contentHeight below keeps advancing by
                // the unmapped height.
                var mappedRect = proportion(rect);

                child.Arrange(mappedRect);

                contentHeight = contentHeight + childHeight;
                i++;
            }

            // Negative when the content is taller than the internal height.
            var offsetY = internalHeight - contentHeight;

            // convert existing row contents via VerticalAlignment
            var verticalContentAlignmentMultiplier = VerticalAlignmentAdditions.Multiplier(ContentVerticalAlignment);
            float a = offsetY * (verticalContentAlignmentMultiplier);
            // Only a positive shift is applied, so overflowing content stays top-aligned. Internal
            // height 100, content 60 and a multiplier of 0.5 give a shift of 20.
            if (a > 0)
            {
                var translate = new PointF(0, a);
                foreach (ILayoutNode child in children)
                {
                    ((IElement)child).TranslateArranged(translate);
                }
            }
            CommonDebug.Ignore(children.ToList());
        }
    }
}
