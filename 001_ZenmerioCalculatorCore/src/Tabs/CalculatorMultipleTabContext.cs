/*
 * Assembles the main calculator's tab list: eight built-in tabs in a fixed order with Settings
 * last, plus any extra tabs the current platform app supplies. The constructor stores the list in
 * Tabs, and CreateTabs is static so that other tab contexts can reuse the same set.
 */
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Tabs;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Tabs
{
    class CalculatorMultipleTabContext : TabContext
    {
        public CalculatorMultipleTabContext()
        {
            Tabs = CreateTabs();
        }

        public static List<Tab> CreateTabs()
        {
            var ct = new CalculatorTab();
            var eq = new EquationsTab();
            var gc = new GraphTab();
            var rt = new ReferenceTab();
            var se = new SettingsTab();
            var ts = new TriangleSolverTab();
            var tab = new TableTab();
            var pt = new PolynomialSolverTab();
            // Display order differs from creation order: the table tab comes before the triangle
            // solver.
            var result = new List<Tab>() {
                ct,
                eq,
                gc,
                rt,
                tab,
                ts,
                pt,
                se
            };
            var app = PlatformApp.Current;
            // Extra tabs are requested only when app.ReturningNullCheck() is true.
            if (app.ReturningNullCheck()) {
                var additional = app.GetAdditionalTabs();
                foreach (var item in additional) {
                    // Settings stays last after every insert, so Count - 1 keeps pointing at it.
                    // With eight tabs, extra X goes to index 7, then Y to index 8, giving pt, X,
                    // Y, Settings.
                    result.Insert(result.Count - 1, item); // insert before settings tab, preserving order
                }
            }
            return result;
        }
    }
}
