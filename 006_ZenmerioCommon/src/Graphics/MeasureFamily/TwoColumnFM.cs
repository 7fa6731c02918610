/*
 * Lays out two children in fixed columns. The available width minus an internal margin is split by
 * LeftColumnWidthGetter, the right column takes the rest, and the margin sits between them.
 * Measuring gives each child its column width and the full height, and reports the full width and
 * the taller child's height; it never returns NaN. Arranging nails each child at a point
 * AlignmentWithinColumns across its column and halfway down the height.
 */
using System;
using System.Linq;
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    internal class TwoColumnFM : MeasureFamily2
    {
        /// <summary>
        /// Passed to ArrangeWithNail as the child's first relative anchor, and also used to place
        /// the nail point at that fraction of the column width.
        /// </summary>
        public float AlignmentWithinColumns { get; set; }

        /// <summary>
        /// Receives the width left after the margin; the default takes half of it, rounded.
        /// </summary>
        public Func<float, float> LeftColumnWidthGetter { get; set; }

        public Func<float, float> InternalMarginXGetter { get; set; }

        public float InternalMarginX(float internalWidth) =>
            InternalMarginXGetter(internalWidth);

        /// <summary>
        /// Example: width 210 and margin 10 pass 200 to the getter, which returns 100 by default.
        /// </summary>
        public float LeftColumnWidth(float internalWidth)
        {
            var margin = InternalMarginX(internalWidth);
            return LeftColumnWidthGetter(internalWidth - margin);
        }

        /// <summary>
        /// Continuing the example: 210-100-10=100. The getters are called again here, so they must
        /// return the same value for the same width or the columns will not add up.
        /// </summary>
        public float RightColumnWidth(float internalWidth)
        {
            var margin = InternalMarginX(internalWidth);
            var leftColumn = LeftColumnWidth(internalWidth);
            return internalWidth - leftColumn - margin;
        }

        public override SizeF MeasureTree(SizeF internalAvailable, ILayoutNode left, ILayoutNode right)
        {
            float width = internalAvailable.Width;

            var leftChildWidth = LeftColumnWidth(width);
            var rightChildWidth = RightColumnWidth(width);

            // Each child gets only its column's width but the full internal height.
            var availLeft = new SizeF(leftChildWidth,
                internalAvailable.Height);
            var availRight = new SizeF(rightChildWidth,
                internalAvailable.Height);
            left.Measure(availLeft);
            right.Measure(availRight);

            var leftSize = left.Measured;
            var rightSize = right.Measured;

            float height = Math.Max(leftSize.Height, rightSize.Height);

            return new SizeF(width, height);
        }

        public TwoColumnFM(float alignmentWithinColumns, Func<float, float> internalMarginXGetter = null,
            Func<float, float> leftColumnWidthGetter = null)
        {
            AlignmentWithinColumns = alignmentWithinColumns;
            // With no margin getter the columns touch.
            InternalMarginXGetter = internalMarginXGetter ?? (x => 0);
            LeftColumnWidthGetter = leftColumnWidthGetter ?? (x => (x/2).RoundToFloat());
        }

        public override void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, ILayoutNode child1, ILayoutNode child2)
        {
            float width = internalAvailable.Width;

            var leftChildWidth = LeftColumnWidth(width);
            var rightChildWidth = RightColumnWidth(width);
            var internalMarginX = InternalMarginX(width);
            var height = internalAvailable.Height;

            var heightAdjustBeta = AlignmentWithinColumns;

            // The left child's nail point is AlignmentWithinColumns of the left column width
            // across, at half the height.
            ILayoutAdditions.ArrangeWithNail((ILayout)child1, 
                heightAdjustBeta, 0.5f,
                heightAdjustBeta * leftChildWidth,
                height / 2);
            ILayoutAdditions.ArrangeWithNail((ILayout)child2, 
                heightAdjustBeta, 0.5f,
                leftChildWidth + internalMarginX + heightAdjustBeta * rightChildWidth,
                height / 2);
        }
    }
}
