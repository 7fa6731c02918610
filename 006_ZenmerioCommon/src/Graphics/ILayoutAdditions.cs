/*
 * Layout helpers for measuring from a width and height, for placing an element inside an outer
 * area, and for centering a child. Placement works by nailing a relative point of the element to a
 * relative point of the outer area. RectWithNail sizes the element from its measured size, clamped
 * to the outer area and the minimums, and passes the placement to WithNail. The ArrangeWithNail
 * overloads arrange into that rectangle, so the element must be measured before they are called.
 */
#region
using System;
using System.Drawing;
using Zenmerio.Common.Graphics.Nailing;
#endregion

namespace Zenmerio.Common.Graphics
{


    public static class ILayoutAdditions
    {

        public static void Measure(this ILayout layout, float width, float height)
        {
            var availableSize = new SizeF(width, height);
            layout.Measure(availableSize);
        }

        /// <summary>
        /// Each dimension is capped at the outer size and then raised to the minimum, so the
        /// minimum wins. Example: measured width 300 in a 200-wide rect with minWidth 250 gives
        /// Min(300, 200) = 200, then Max(200, 250) = 250. The float.MinValue defaults leave the
        /// minimum inactive.
        /// </summary>
        public static RectangleF RectWithNail(this ILayout element, RectangleF outerRect, float nailMyX, float nailMyY, float nailOuterX, float nailOuterY, float minWidth = float.MinValue, float minHeight = float.MinValue)
        {
            var measured = element.Measured;
            var width = measured.Width;
            var height = measured.Height;
            var rectWidth = outerRect.Width;
            var rectHeight = outerRect.Height;
            var minWidthDone = Math.Max(Math.Min(width, rectWidth), minWidth);
            var minHeightDone = Math.Max(Math.Min(height, rectHeight), minHeight);
            // WithNail takes the outer nail values before the element's own, the reverse of this
            // method's parameter order.
            return outerRect.WithNail(new SizeF(minWidthDone, minHeightDone), nailOuterX, nailOuterY, nailMyX, nailMyY);
        }

        public static void ArrangeWithNail(this ILayout element, SizeF outerSize, float nailMyX, float nailMyY, float nailOuterX, float nailOuterY, float minWidth = float.MinValue, float minHeight = float.MinValue)
        {
            var outerRect = outerSize.ToRectangleF();
            element.ArrangeWithNail(outerRect, nailMyX, nailMyY, nailOuterX, nailOuterY, minWidth, minHeight);
        }

        public static void ArrangeWithNail(this ILayout element, RectangleF outerRect, float nailMyX, float nailMyY, float nailOuterX, float nailOuterY, float minWidth = float.MinValue, float minHeight = float.MinValue)
        {
            var arrangeRect = element.RectWithNail(outerRect, nailMyX, nailMyY, nailOuterX, nailOuterY, minWidth, minHeight);
            element.Arrange(arrangeRect);
        }

        /// <summary>
        /// Uses the full measured size with no outer rectangle and no clamping; Nailed alone
        /// decides the rectangle.
        /// </summary>
        public static void ArrangeWithNail(this ILayout element, float nailMyX, float nailMyY, float nailExternalX, float nailExternalY)
        {
            var nailedRect = element.Measured.Nailed(nailMyX, nailMyY, nailExternalX, nailExternalY);
            element.Arrange(nailedRect);
        }

        /// <summary>
        /// Delegates to the shared Center child strategy, passing the optional sizes through,
        /// including when they are null.
        /// </summary>
        public static void CenterChild(this ILayout parent, ILayout child, SizeF? parentSize = null, SizeF? childSize = null)
        {
            ChildArrangeStrategies.Center.ArrangeChild(parent, child, parentSize, childSize);
        }

        /// <summary>
        /// The Layout overloads only convert a width and height, or a size, into a rectangle via
        /// ToRectangleF.
        /// </summary>
        public static void Layout(this ILayout layout, SizeF size)
        {
            layout.Layout(size.ToRectangleF());
        }

        public static void Layout(this ILayout layout, float width, float height)
        {
            layout.Layout(new SizeF(width, height));
        }


    }


}
