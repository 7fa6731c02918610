/*
 * Base for tab contexts: subclasses fill Tabs, and callers look tabs up by type and track
 * CurrentTab. CurrentTab isn't checked against Tabs.
 */
using System.Collections.Generic;

using Zenmerio.Common.Debugging;

using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.Calculator;

namespace Zenmerio.Calculator.Core
{
    public abstract class TabContext
    {
        public TabContext() { }

        public virtual bool IsSingleTab()
        {
            List<Contexts.Tab> tabs = Tabs;
            bool ret = tabs.Count == 1;
            return ret;
        }
        public  Contexts.TabType CurrentTab { get; set; }
        public List<Contexts.Tab> Tabs { get; protected set; }
        /// <summary>
        /// Searches linearly and returns the first tab with the given type. When none matches, it
        /// calls the debug breakpoint helper and returns null, so callers must handle null.
        /// </summary>
        public Contexts.Tab Tab(Contexts.TabType type)
        {
            List<Contexts.Tab> tabs = Tabs;
            foreach (var tab in tabs)
            {
                if (tab.TabType == type)
                {
                    return tab;
                }
            }
            CommonDebug.BreakPoint("Tab not found!");
            return null;
        }
    }
}
