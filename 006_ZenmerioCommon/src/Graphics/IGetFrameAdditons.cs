/*
 * Extensions that read a frame's size, either alone or as a rectangle at the origin for local
 * bounds.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    public static class IGetFrameAdditons
    {
        public static RectangleF GetBounds(this IGetFrame getFrame)
        {
            return getFrame.GetFrame().Size.ToRectangleF();
        }
        public static SizeF GetFrameSize(this IGetFrame getFrame)
        {
            return getFrame.GetFrame().Size;
        }
    }
}
