/*
 * Builds the tab lists for two tab contexts, and each context fills Tabs from a fresh list in its
 * constructor. The calculator context gets the eight calculator tabs, and the front-end test
 * context gets ten test tabs followed by new instances of those same eight calculator tabs.
 */
using System.Collections.Generic;

using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Tabs;

using Zenmerio.Calculator.Core.Tabs;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
  internal class CalculatorMultipleTabContext : TabContext
  {
    public CalculatorMultipleTabContext()
    {
      Tabs = CreateTabs();
    }

    public static List<Tab> CreateTabs()
    {
      var tab1 = new CalculatorTab();
      var tab2 = new EquationsTab();
      var tab3 = new GraphTab();
      var tab4 = new ReferenceTab();
      var tab5 = new SettingsTab();
      var tab6 = new TriangleSolverTab();
      var tab7 = new TableTab();
      var tab8 = new PolynomialSolverTab();
      // List order differs from creation order: the table tab comes before the triangle and
      // polynomial solver tabs, and settings is last.
      return new List<Tab>() { tab1, tab2, tab3, tab4, tab7, tab6, tab8, tab5 };
    }
  }
  internal class FrontEndTestMultipleTabContext : TabContext
  {
    public FrontEndTestMultipleTabContext()
    {
      Tabs = CreateTabs();
    }

    public static new List<Tab> CreateTabs()
    {
      var tab1 = new DrawingTestTab();
      var tab2 = new LifecycleLoggingTab();
      var tab3 = new OccasionalsTestTab();
      var tab4 = new AddNativeChildTestTab();
      var tab5 = new AddNativeTreeTestTab();
      var tab6 = new InvalidationTestTab();
      var tab7 = new StabilityTestTab();
      // Two list test tabs are built, one with true and one with false, and both go into the list.
      var tab8 = new ListTestTab(true);
      var tab8b = new ListTestTab(false);
      var tab9 = new AdTestTab();
      // The test list starts with the tab3 test tab, ahead of tab1 and tab2.
      var list = new List<Tab>() { tab3, tab1, tab2, tab4, tab5, tab6, tab7, tab8, tab8b, tab9 };
      // Appending the calculator tabs puts a separate set of calculator tab instances after the
      // test tabs.
      list.AddRange(CalculatorMultipleTabContext.CreateTabs());
      return list;
    }
  }
}
