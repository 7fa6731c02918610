/*
 * Builds label elements for settings rows from the row's text, in black and in the default
 * functions-settings font.
 */
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using System.Drawing;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    public static class SettingsTextFactory
    {
        internal static TextElement SettingsPieceElement(IGetText row)
        {
            var text = row.GetText();
            var font = PCLFonts.DefaultFunctionsSettingsFont;
            var attributedString = new AttributedString(text, font, Color.Black, null);

            // SingleLineShrinkRatio 1 applies to every label: the bare piece used inside setting
            // pairs and the padded SettingsElement built from it.
            var settingsPieceElement = new TextElement(null, attributedString)
            {
                SingleLineShrinkRatio = 1
            };

            return settingsPieceElement;
        }

        public static TextElement SettingsElement(IGetText row)
        {
            var result = SettingsPieceElement(row);
            // SettingsElement adds the standard padding variant built with a DY of .09 on top of
            // the bare label.
            result.SetPadding(SettingsElementDefaults.SettingsElementPaddingWithDY(.09f));
            return result;
        }
    }
}
