/*
 * Restoration identifier is the tab type's name, so two tabs of one type share it.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics.Tabs;
namespace Zenmerio.Common.Tabs
{
    public static class TabAdditions
    {
        public static string GetRestorationIdentifier(this Tab tab)
        {
            return tab.TabType.ToString();
        }
    }
}
