/*
 * Platform hooks a calculator app supplies on top of the family and base app contracts. They cover
 * tab-bar clearing, unit converter style, ad placement on the equation screen, extra settings and
 * load list items, the pro upgrade name and the help location.
 */
using Zenmerio.Common.Graphics.Tabs;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Calculator.Core
{
    public interface IPlatformCalculatorApp : IPlatformCalculatorFamilyApp, IPlatformApp
    {
        bool ShouldClearTabStackWhenTappingTabBar(TabType tabTypeBefore, bool willChangeTabs);
        UnitConverterStyleInfo GetUnitConverterStyle();
        BarPositioningStrategy EquationScreenAdPositioningStrategy();
        IEnumerable<IListItem> PlatformSettingsListItems(IListItemCaching cache, Settings s);
        string GetProUpgradeName();
        IEnumerable<IListItem> GetLoadContextListItems();
        HelpLocation GetHelpLocation();
    }
}
