/*
 * Convenience overloads that build a SizeF from a width and height, or a PointF from dx and dy. A
 * size is turned into a rectangle with ToRectangleF. Each overload then forwards to IArrange's own
 * Arrange or TranslateArranged.
 */
#region
using System.Drawing;
using Zenmerio.Common.Debugging;
#endregion

namespace Zenmerio.Common.Graphics
{
    public static class IArrangeAdditions
    {
        public static void Arrange(this IArrange arrangeMe, SizeF size)
        {
            arrangeMe.Arrange(size.ToRectangleF());
        }
        public static void Arrange(this IArrange arrangeMe, float width, float height)
        {
            arrangeMe.Arrange(new SizeF(width, height));
        }

        public static void TranslateArranged(this IArrange element, float dx, float dy)
        {
            element.TranslateArranged(new PointF(dx, dy));
        }



    }


}
