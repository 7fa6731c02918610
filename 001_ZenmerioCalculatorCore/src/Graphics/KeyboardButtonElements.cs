/*
 * Turns a keyboard layout key into a clickable button element. Its text, background, pressed and
 * foreground images, accessibility label, right-click menu and name all come from the key.
 */
using Zenmerio.Common;
using System;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Commands;
using static Zenmerio.Common.Graphics.ButtonElements;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
    class KeyboardButtonElements
    {
        public static string CreateForegroundPath(string imageName)
        {
            // An empty image name means the key has no foreground image.
            if (imageName == "")
            {
                return null;
            }
            return string.Format("KeyboardLayouts.ForegroundImages.{0}", imageName);
        }

        static public ButtonElement FromKey(IElement parent, KeyboardLayoutKey key, IActionContext context)
        {
            var text = key.Text;
            var imagePath = key.ImagePath;
            var foregroundImagePath = CreateForegroundPath(key.ForegroundImageName);
            Color attributedStringColor = Color.White;
            // A getter rather than a font, so the font is fetched each time it is needed.
            Func<CommonFont> attributedStringFontGetter = () => CalculatorFonts.DefaultKeyboardButtonFont();
            var attributedString = new AttributedString(text, attributedStringFontGetter, attributedStringColor);
            attributedString.AccessibilityLabel = key.GetAccessibilityLabel();

            // The right-click menu is built from the key only when asked for, using the context
            // supplied at that time.
            var result = ButtonElements.Create(parent, attributedString,
                imagePath, foregroundImagePath: foregroundImagePath, rightClickMenuGetter: ctx => key.GetRightClickMenu(ctx));


            var backgroundImagePressed = key.PressedImagePath;

            result.Model.PressedBitmapPath = backgroundImagePressed;
            // Transparent so that the key's own background images are what shows.
            result.SetBackgroundColor(Color.Transparent);

            var keyName = key.Name;
            result.ButtonName = keyName;

            result.SetTextPadding(ThicknessF.ProportionalThicknessCM(.05f));

            return result;
        }


    }
}
