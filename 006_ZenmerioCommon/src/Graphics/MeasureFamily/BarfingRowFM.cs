/*
 * Lays out two children side by side. MeasureTree measures each child against the full available
 * size and returns NaN when their widths together exceed the available width. Otherwise it reports
 * the full available width and the taller child's height. UnadjustedArrangeChildren reads the
 * children's stored Measured sizes, so MeasureTree must run first. The first child is placed
 * center-left. The second goes at a preferred fraction of the width, pulled left so it ends inside
 * the width and pushed right so it never starts before the first child's right edge.
 */
using System;
using System.Linq;
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    internal class BarfingRowFM : MeasureFamily2
    {
        /// <summary>
        /// Fraction of the internal width at which the second child's left edge is preferred; with
        /// width 200 the default 0.7 gives x=140.
        /// </summary>
        public float RightColumnPreferXProportion { get; set; } = 0.7f;

        public BarfingRowFM()
        {
        }

        public override SizeF MeasureTree(SizeF internalAvailable, ILayoutNode child1, ILayoutNode child2)
        {
            child1.Measure(internalAvailable);
            child2.Measure(internalAvailable);

            var size1 = child1.Measured;
            var size2 = child2.Measured;

            float heightLimit = 100000;
            // Heights above the limit count as unbounded, so the second child's layout is cleared
            // and it is measured again. Size2 is then read again from the new measurement.
            if (size1.Height > heightLimit || size2.Height > heightLimit)
            {
                // can't use height as a blame here
                ((IClearLayout)child2).ClearLayout(true);
                // Remeasuring here runs after the clear, so the new Measured value reflects the
                // cleared layout.
                child2.Measure(internalAvailable);
                size2 = child2.Measured;
            }

            var width = size1.Width + size2.Width;
            var availableWidth = internalAvailable.Width;

            // NaN means the pair does not fit in one row; CompositeFM treats it as a signal to try
            // its next strategy.
            if (width > availableWidth)
            {
                return SizeFAdditions.NaN;
            }

            var height1 = size1.Height;
            var height2 = size2.Height;

            // Width is the whole available width rather than the sum of the children, so the row
            // fills its slot.
            return new SizeF(availableWidth, Math.Max(height1, height2));
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize, ILayoutNode parent, ILayoutNode child1, ILayoutNode child2)
        {
            var iw = internalSize.Width;
            var ih = internalSize.Height;

            var child1s = child1.Measured;
            var child2s = child2.Measured;

            ChildArrangeStrategies.CenterLeft.ArrangeChild((ILayout)parent,
                (ILayout)child1, internalSize,
                child1s);

            // Right edge of the first child after arrangement; this is the lowest x the second
            // child may take.
            var tmp = child1.GetArranged().Right;

            var leftD = iw - child2s.Width;
            var rightD = (internalSize.Width * RightColumnPreferXProportion).RoundToFloat();

            // Example: width 200, second child 40 wide, first child ending at 50: leftD=160,
            // rightD=140, min 140, max(50,140)=140. A second child 80 wide gives leftD=120, so it
            // lands at 120.
            var computedLeft = Math.Max(tmp, Math.Min(rightD, leftD));

            // Centers the second child vertically; height 30 with a child 10 tall gives top 10.
            var top = ((ih - child2s.Height) / 2).RoundToFloat();

            var child2Location = new PointF(computedLeft, top);

            child2.Layout(new RectangleF(child2Location, child2s));
        }
    }
}
