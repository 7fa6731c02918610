/*
 * Builds the three-tab context for the cat transformation screens. The tab built with false shows
 * as "Linear" and comes first, the tab built with true shows as "Affine" and comes second, and an
 * app-list tab is last.
 */
using System.Collections.Generic;
using Zenmerio.Common.Tabs;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Tabs
{
    public class TransformTheCatMultipleTabContext : TabContext
    {
        public TransformTheCatMultipleTabContext()
        {
            Tabs = CreateTabs();
        }

        public static List<Tab> CreateTabs() {
            var affine = new TransformTheCatTab(false);
            var plane = new TransformTheCatTab(true);
            var appList = new CalculatorAppListTab();
            return new List<Tab>() { affine, plane, appList };
        }
    }
}
