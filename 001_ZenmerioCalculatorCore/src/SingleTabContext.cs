/*
 * A tab context with exactly one tab, which also becomes CurrentTab. A null tab throws when its
 * TabType is read.
 */
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core
{
    public class SingleTabContext : TabContext
    {
        public SingleTabContext(Contexts.Tab tab) : base()
        {
            Tabs = new List<Contexts.Tab>() { tab };
            CurrentTab = tab.TabType;
        }
    }
}
