/*
 * Ordered list of tabs, filled in by subclasses. It finds the first tab of a given type and
 * reports single-tab when it holds exactly one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common.Tabs
{
    public abstract class TabContext
    {
        public virtual bool IsSingleTab()
        {
            return this.Tabs.Count == 1;
        }

        public List<Tab> Tabs { get; protected set; }

        public TabContext() { }

        /// <summary>
        /// Returns the first match in list order, or null when no tab has that type.
        /// </summary>
        public Tab Tab(TabType type)
        {
            foreach (Tab tab in this.Tabs)
            {
                if (tab.TabType == type)
                {
                    return tab;
                }
            }
            return null;
        }
    }
}
