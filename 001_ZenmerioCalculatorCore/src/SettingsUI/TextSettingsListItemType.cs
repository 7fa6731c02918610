/*
 * The display kinds for a text settings row: plain, multiline or section title.
 */
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    public enum TextSettingsListItemType
    {
        Plain,
        Multiline,
        SectionTitle
    }
}
