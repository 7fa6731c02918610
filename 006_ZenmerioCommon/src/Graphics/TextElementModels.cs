/*
 * Factory helpers for list text models, one for settings pieces and one for section titles. Both
 * allow single-line text to shrink to a ratio of 0.8 and apply a list style sheet.
 */
using System.Drawing;
using Zenmerio.Common.Collections;
using Zenmerio.Calculator.Core;

namespace Zenmerio.Common.Graphics
{
    public static class TextElementModels
    {
        const float  _ShrinkRatio = 0.8f;

        public static TextElementModel SettingsPieceElementModel(string text, IStyleSheet sheet = null)
        {
            var result = new TextElementModel(text);
            result.SingleLineShrinkRatio = _ShrinkRatio;
            // A null sheet falls back to the list-item style sheet.
            if (sheet == null)
            {
                sheet = StyleSheets.ListItem;
            }
            result.SetStyleSheet(sheet);
            return result;
        }

        public static TextElementModel SectionTitleModel(string text)
        {
            var result = new TextElementModel(text);
            result.SingleLineShrinkRatio = _ShrinkRatio;
            var sheet = StyleSheets.ListSectionTitle;
            result.SetStyleSheet(sheet);
            return result;
        }
    }
}
