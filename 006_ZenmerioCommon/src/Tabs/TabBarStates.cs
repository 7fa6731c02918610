/*
 * Tracks a tab bar as an ordered list of per-tab context stacks plus the index of the active one.
 * Lookups of the current tab, stack, context owner and screen context all go through
 * ActiveTabIndex. That index is pulled down to the last stack whenever it is read past the end.
 * Screen contexts come from the active stack, which builds its root from the tab the first time it
 * is asked. TabBarStates builds a state either from one screen context or from every tab of a
 * TabContext.
 */
using Zenmerio.Common.Contexts;
using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics.Tabs;

namespace Zenmerio.Common.Tabs
{
    public class TabBarState
    {
        private int _ActiveTabIndex { get; set; }
        public int ActiveTabIndex
        {
            get
            {
                // A too-large index is clamped and written back: with 3 stacks, a stored 5 reads
                // as 2. Negative values are not corrected, and with no stacks the index becomes
                // -1.
                if (this._ActiveTabIndex >= this.TabStates.Count)
                {
                    this._ActiveTabIndex = this.TabStates.Count - 1;
                }
                return this._ActiveTabIndex;
            }
            set
            {
                this._ActiveTabIndex = value;
            }
        }

        public bool SetActiveTab(Tab tab)
        {
            bool answer = false;
            // Stacks are matched by tab reference.
            int index = this.TabStates.FindIndex(stack => stack.Tab == tab);
            if (index >= 0)
            {
                answer = this.ActiveTabIndex != index;
                this.ActiveTabIndex = index;
                answer = true;
            }
            // True whenever the tab is present, even if it was already active; false only when no
            // stack holds it, in which case the index is left unchanged.
            return answer;
        }

        public TabContextStack<IGetScreenContext> ActiveStack
        {
            get
            {
                int index = this.ActiveTabIndex;
                return this.TabStates[index];
            }
        }

        public Dictionary<Tab, TabContextStack<IGetScreenContext>> GetStacksAsDictionary()
        {
            Dictionary<Tab, TabContextStack<IGetScreenContext>> answer = new Dictionary<Tab, TabContextStack<IGetScreenContext>>();
            foreach (TabContextStack<IGetScreenContext> stack in this.TabStates)
            {
                Tab tab = stack.Tab;
                // If two stacks hold the same tab, the later stack wins.
                answer[tab] = stack;
            }
            return answer;
        }
        public IGetScreenContext GetContextOwner(IGetTabbedWindowContext getWindow)
        {
            TabContextStack<IGetScreenContext> stack = this.ActiveStack;
            ITabbedWindowContext window = getWindow.GetTabbedWindowContext();
            // Passing true makes an empty active stack build its root context before returning.
            return stack.GetContextOwner(window, true);
        }
        public IScreenContext GetScreenContext(IGetTabbedWindowContext window)
        {
            IGetScreenContext owner = this.GetContextOwner(window);
            // Resolves the owner through the active stack first, so this can also create the tab's
            // root context.
            return owner.SafeGetScreenContext();
        }

        public Tab ActiveTab
        {
            get
            {
                return this.ActiveStack.Tab;
            }
        }

        public IEnumerable<Tab> Tabs
        {
            get
            {
                // Yields the tabs lazily in stack order, with each stack's tab read at enumeration
                // time.
                foreach (ITabContextStack stack in this.TabStates)
                {
                    yield return stack.GetTab();
                }
                yield break;
            }
        }

        public List<TabContextStack<IGetScreenContext>> TabStates { get; set; } = new List<TabContextStack<IGetScreenContext>>();
    }

    public static class TabBarStates
    {
        public static TabBarState FromSingleScreenContext(IScreenContext screenContext, string title)
        {
            // A single ContextTab of type Single wraps the given context under the given title.
            TabContextStack<IGetScreenContext> stack = new TabContextStack<IGetScreenContext>(new ContextTab(screenContext, title, TabType.Single));
            return new TabBarState { TabStates = new List<TabContextStack<IGetScreenContext>>() { stack } };
        }

        public static TabBarState FromTabContext(TabContext context, int activeTabIndex = 0)
        {
            TabBarState state = new TabBarState();
            foreach (Tab tab in context.Tabs)
            {
                TabContextStack<IGetScreenContext> s = new TabContextStack<IGetScreenContext>(tab);
                state.TabStates.Add(s);
                // Set on every pass, with the same value. With no tabs it is still 0; a value past
                // the end is clamped when read.
                state.ActiveTabIndex = activeTabIndex;
            }
            return state;
        }
    }

}
