/*
 * Builds a tab context for front-end testing. It holds ten test tabs in a fixed order, followed by
 * a newly created copy of the full calculator tab list, including any platform extra tabs, with
 * Settings at the end.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Tabs;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Tabs
{
    class FrontEndTestMultipleTabContext : TabContext
    {
        public FrontEndTestMultipleTabContext()
        {
            Tabs = CreateTabs();
        }

        public static List<Tab> CreateTabs() {
            var myTT = new DrawingTestTab();
            var life = new LifecycleLoggingTab();
            var ota = new OccasionalsTestTab();
            var ntct = new AddNativeChildTestTab();
            var treeTest = new AddNativeTreeTestTab();
            var invt = new InvalidationTestTab();
            var stab = new StabilityTestTab();
            // The list-test tab appears twice, once built with true and once with false.
            var fst = new ListTestTab(true);
            var sst = new ListTestTab(false);
            var adt = new AdTestTab();
            var result = new List<Tab>() {
                myTT,
                life,
                ota,
                ntct,
                treeTest,
                invt,
                stab,
                fst,
                sst,
                adt
            };
            result.AddRange(CalculatorMultipleTabContext.CreateTabs());
            return result;
        }
    }
}
