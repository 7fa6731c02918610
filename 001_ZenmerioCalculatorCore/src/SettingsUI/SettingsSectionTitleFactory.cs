/*
 * Builds the header element for a settings section: the row's text in the section title font,
 * black on a light grey background, with the standard settings padding.
 */
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    public static class SettingsSectionTitleFactory
    {
        public static Color GetBackgroundColor()
        {
            return Color.FromArgb(255, 222, 222, 225);   
        }

        public static TextElement SettingsElement(IGetText row)
        {
            var text = row.GetText();
            var font = PCLFonts.SettingsSectionTitleFont;
            var color = Color.Black;
            

            var result = new TextElement(null, new AttributedString(text, font, color, null));
            result.SetBackgroundColor(GetBackgroundColor());
            result.SetPadding(SettingsElementDefaults.SettingsElementPadding);
            return result;
        }
    }
}
