/*
 * Maps a list item's accessory type to the image-version error finder that judges candidate images
 * for that accessory. None gets an unimplemented finder. The three other handled types get a
 * maximum-height finder whose limit is a physical size converted to main-screen units.
 */
using System;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphics
{
    public static class AccessoryImageVersionErrorFinders
    {
        public static IImageVersionErrorFinder ImageVersionErrorFinder(AccessoryType accessoryType)
        {
            IImageVersionErrorFinder finder;
            switch (accessoryType)
            {
                case AccessoryType.None:
                    finder = new UnimplementedImageVersionErrorFinder();
                    break;
                case AccessoryType.Other:
                    {
                        var height = ScreenAdditions.ScreenInches(Screen.MainScreen, 0.3f);
                        finder = new ImageVersionMaxHeightErrorFinder(height);
                        break;
                    }
                case AccessoryType.Submenu:
                    {
                        // Submenu accessories are allowed a taller image (0.4 inch) than the 0.3
                        // inch used for Other and InfoButton.
                        var height = ScreenAdditions.ScreenInches(Screen.MainScreen, 0.4f);
                        finder = new ImageVersionMaxHeightErrorFinder(height);
                        break;
                    }
                case AccessoryType.InfoButton:
                    {
                        var height = ScreenAdditions.ScreenInches(Screen.MainScreen, 0.3f);
                        finder = new ImageVersionMaxHeightErrorFinder(height);
                        break;
                    }
                default:
                    // Any AccessoryType value without a case here throws NotSupportedException
                    // instead of returning null.
                    throw new NotSupportedException();
            }
            return finder;
        }
    }
}
