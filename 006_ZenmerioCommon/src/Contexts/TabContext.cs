/*
 * Keeps a context's tab list and its current tab, finds a tab by its type, and wraps a single tab
 * in a context of its own. The Reorder extension first changes a saved list of restoration
 * identifiers in place so that it names exactly the context's tabs. It then moves the tabs inside
 * the context's own list to follow that order. The tab list is changed where it is and is not
 * replaced.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common.Maths;

using Zenmerio.Common.Graphics.Tabs; 
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Common.Contexts { 
	public abstract class TabContext {

        public TabContext() {
            
        }

        /// <summary>
        /// True only when exactly one tab is present; an empty list gives false.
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
        /// Returns the first tab whose TabType matches. When none matches, it hits the debug
        /// breakpoint and returns null, so callers must handle null.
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



    public static class TabContextAdditions
    {
        /// <summary>
        /// Changes both customOrder and context.Tabs in place. A null customOrder leaves everything
        /// unchanged.
        /// </summary>
        public static void Reorder(this TabContext context, List<string> customOrder)
        {
            if (customOrder != null)
            {
                List<Tab> tabs = context.Tabs;

                List<string> defaultOrderStrings = context.Tabs.Select(tb => tb.GetRestorationIdentifier()).ToList();
                // Walks backwards so that RemoveAt doesn't shift entries that haven't been checked
                // yet, which drops identifiers for tabs the context no longer has.
                for (int i = customOrder.Count - 1; i >= 0; --i)
                {
                    string item = customOrder[i];
                    if (!defaultOrderStrings.Contains(item))
                    {
                        customOrder.RemoveAt(i);
                    }
                }
                // Each tab missing from the saved order goes in at its default index, bounded by
                // RestrictToRange against the current count. Example: defaults [a,b,c] and custom
                // [c,a] puts b at index 1, giving [c,b,a].
                foreach (string item in defaultOrderStrings)
                {
                    if (!customOrder.Contains(item))
                    {
                        int desiredPosition = defaultOrderStrings.IndexOf(item);
                        int max = customOrder.Count;
                        desiredPosition = desiredPosition.RestrictToRange(0, max);
                        customOrder.Insert(desiredPosition, item);
                    }
                }

                // Only the first occurrence of a repeated identifier moves a tab, so a duplicate
                // can't move the same tab twice.
                List<string> alreadyEncounteredStrings = new List<string>();
                if (customOrder.IsNonempty())
                {
                    for (int i = 0; i < customOrder.Count; ++i)
                    {
                        string name = customOrder[i];
                        if (!alreadyEncounteredStrings.Contains(name))
                        {
                            alreadyEncounteredStrings.Add(name);
                            Tab tab = tabs.FirstOrDefault(t =>
                            {
                                return t.GetRestorationIdentifier() == name;
                            });
                            if (tab != null)
                            {
                                // Takes the tab out of its old place and puts it back at index i.
                                // After the removal the list is one shorter, so the index is
                                // capped at its count.
                                int oldPosition = tabs.IndexOf(tab);
                                if (i != oldPosition)
                                {
                                    int currentPosition = i;
                                    tabs.RemoveAt(oldPosition);
                                    if (currentPosition > tabs.Count)
                                    {
                                        currentPosition = tabs.Count;
                                    }
                                    tabs.Insert(currentPosition, tab);
                                }
                            }
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Builds a one-element list and makes that tab current.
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
