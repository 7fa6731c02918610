/*
 * Stacks two children vertically. MeasureTree sums their heights and takes the full available
 * width. UnadjustedArrangeChildren puts the first child at the top and the second directly below
 * it, each shifted across by HorizontalAlignment times its own leftover width. Arranging uses the
 * stored Measured sizes, so measuring must come first.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    internal class ColumnFM : MeasureFamily2
    {
        /// <summary>
        /// Multiplier on each child's leftover width: 0 puts it at the left edge, 1 flush right;
        /// width 100, child 40 and 0.5 give x=30.
        /// </summary>
        public float HorizontalAlignment { get; set; }

        public ColumnFM(float horizontalAlignment)
        {
            HorizontalAlignment = horizontalAlignment;
        }

        public override SizeF MeasureTree(SizeF internalAvailable, ILayoutNode child1, ILayoutNode child2)
        {
            child1.Measure(internalAvailable);
            child2.Measure(internalAvailable);

            var size1 = child1.Measured;
            var size2 = child2.Measured;

            var height = size1.Height + size2.Height;
            var width = internalAvailable.Width;

            return new SizeF(width, height);
        }

        public override void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, ILayoutNode lt, ILayoutNode rb)
        {
            var s1 = lt.Measured;
            var s2 = rb.Measured;
            var availableWidth = internalAvailable.Width;
            var horizontalAlignment = HorizontalAlignment;
            var x1 = ((availableWidth - s1.Width) * horizontalAlignment).RoundToFloat();

            var rectA = new RectangleF(new PointF(x1, 0), s1);
            lt.Layout(rectA);
            // The second child starts exactly at the first child's bottom, with no gap between
            // them.
            var y2 = rectA.Bottom;
            var x2 = ((availableWidth - s2.Width) * horizontalAlignment).RoundToFloat();
            var rect2 = new RectangleF(x2, y2, s2.Width, s2.Height);
            rb.Arrange(rect2);
        }
    }
}
