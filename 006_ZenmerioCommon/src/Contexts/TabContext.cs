using System.Collections.Generic;

using Zenmerio.Common.Graphics.Tabs; 
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Common.Contexts { 
	public abstract class TabContext {

        public TabContext() {
            
        }

        /// <summary>
        /// Throws if Tabs was never assigned, since it has no default.
        /// </summary>
        public virtual bool IsSingleTab() { 
            List<Tab> tabs = Tabs;
            bool result = (tabs.Count == 1);
            return result; 
        }

        public Tab CurrentTab {
            get; set; 
        }

        public List<Tab> Tabs {
            get; protected set; 
        }

        /// <summary>
        /// Returns the first tab of the given type, so later duplicates are never reached. Returns
        /// null after a debug break when none matches.
        /// </summary>
        public Tab Tab(TabType type) { 
            List<Tab> tabs = Tabs;
            foreach (Tab tab in tabs) {
                if (tab.TabType == type) {
                    return tab; 
                }
            }
            CommonDebug.BreakPoint("Tab not found!");
            return null; 
        }

    }



    /// <summary>
    /// The only tab also becomes the current tab.
    /// </summary>
    public class SingleTabContext : TabContext {
        public SingleTabContext(Tab tab) {
            var tabs = new List<Tab>();
            tabs.Add(tab);
            Tabs = tabs;
            CurrentTab = tab;
        }
    }



}
