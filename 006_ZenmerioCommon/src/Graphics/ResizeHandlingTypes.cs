/*
 * Returns MoveStuffAround only when the width is unchanged and the height changes by less than two
 * screen centimetres. Any width change, or a larger height change, gives FromScratch.
 */
using System;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    public static class ResizeHandlingTypes
    {
        public static ResizeHandlingType MoveStuffIfAddingOrRemovingBar(SizeF oldSize, SizeF newSize)
        {
            var handlingType = ResizeHandlingType.FromScratch;
            if (oldSize.Width == newSize.Width
                && Math.Abs(oldSize.Height - newSize.Height) < Screen.MainScreen.ScreenCM(2))
            {
                handlingType = ResizeHandlingType.MoveStuffAround;
            }
            return handlingType;
        }
    }
}
