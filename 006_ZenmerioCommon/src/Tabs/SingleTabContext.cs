/*
 * Tab context holding only the tab passed in, and reporting itself as single-tab without counting.
 */
using System.Collections.Generic;

namespace Zenmerio.Common.Tabs
{
    public class SingleTabContext : TabContext
    {
        public SingleTabContext(Tab tab)
        {
            this.Tabs = new List<Tab> { tab };
        }

        public override bool IsSingleTab()
        {
            return true;
        }
    }
}
