/*
 * Sorts a size into a display mode. The ratio 2 test runs before the 0.9 test, so a size that
 * passes both is VeryTall, not Portrait.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    public static class DeviceDisplayModes
    {
        public static DeviceDisplayMode FromSize(SizeF size)
        {
            if (size.IsEmpty) return DeviceDisplayMode.NoMode;
            if (size.IsPortraitWithRatio(2)) return DeviceDisplayMode.VeryTall;
            if (size.IsPortraitWithRatio(0.9f)) return DeviceDisplayMode.Portrait;
            return DeviceDisplayMode.Landscape;
        }
    }

    public static class ISetDisplayModeAdditions
    {
        /// <summary>
        /// Only the rectangle's size counts, and its position is ignored.
        /// </summary>
        public static void SetDisplayMode(this ISetDisplayMode setMe, RectangleF rect)
        {
            setMe.SetDisplayMode(rect.Size);
        }
    }
}
