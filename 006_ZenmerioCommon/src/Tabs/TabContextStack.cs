/*
 * Navigation stack for one tab: a list of screen-context getters in which the first entry is the
 * root and the last is the current screen. Asking for the owner of an empty stack builds the root
 * from the tab and wraps it with ContextConstructor. HandleReload replaces the whole stack with
 * one getter for the given context. Without a constructor argument, each screen context is cast
 * directly to TScreenContextGetter.
 */
using Zenmerio.Common.Contexts;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Common.Tabs
{
    public class TabContextStack<TScreenContextGetter> : MyList<TScreenContextGetter>, ITabContextStack, IGetTab, Contexts.IContextStack
       where TScreenContextGetter : IGetScreenContext
    {
        public Tab Tab { get; set; }

        public Tab GetTab()
        {
            return this.Tab;
        }
        public List<TScreenContextGetter> ScreenContextGetters
        {
            get
            {
                return this.Children;
            }
            set
            {
                this.Children = value;
            }
        }

        public IScreenContext GetRootContext()
        {
            TScreenContextGetter rootGetter = this.ScreenContextGetters.FirstOrDefault();
            // An empty stack has no root and returns null.
            if (rootGetter == null) { return null; }
            return rootGetter.GetScreenContext();
        }

        public Func<IScreenContext, TScreenContextGetter> ContextConstructor { get; set; }

        public TScreenContextGetter GetContextOwner(ITabbedWindowContext window, bool createIfNeeded = true)
        {
            List<TScreenContextGetter> getters = this.ScreenContextGetters;
            // With createIfNeeded false, an empty stack returns default instead of building a
            // root.
            if (createIfNeeded && getters.Count == 0)
            {

                // Tab.GetRootContext also sets the context's back label and parent tab.
                IScreenContext context = this.Tab.GetRootContext(window);

                TScreenContextGetter newGetter = this.ContextConstructor(context);

                // The getter is added only when ReturningNullCheck passes. Otherwise the stack
                // stays empty, this call returns default, and the next call tries again.
                if (Debugging.CommonDebug.ReturningNullCheck(newGetter))
                {
                    getters.Add(newGetter);
                }
            }
            // The last getter is the current screen.
            return getters.LastOrDefault();
        }

        public IScreenContext GetScreenContext(ITabbedWindowContext window)
        {
            // Goes through GetContextOwner with its default, so an empty stack gets its root built
            // here.
            IScreenContext ans = this.GetContextOwner(window).GetScreenContext();
            return ans;
        }
        public IScreenContext GetScreenContext(IGetTabbedWindowContext getWindow)
        {
            var window = getWindow.GetTabbedWindowContext();
            return this.GetScreenContext(window);
        }

        public void HandleReload(IScreenContext context, string tabTitle)
        {
            // Clears all history, leaving the given context as the only entry and therefore both
            // the root and the current screen.
            this.Children.Clear();

            TScreenContextGetter newGetter = this.ContextConstructor(context);
            this.Children.Add(newGetter);
        }

        public TabContextStack(Tab tab) : this(tab,null)
        {
        }
        public TabContextStack(Tab tab, Func<IScreenContext, TScreenContextGetter> contextConstructor)
        {
            // By default the screen context itself serves as the getter, cast with BreakPoint
            // error handling.
            contextConstructor = contextConstructor ?? (sc => AnyType.Cast<IScreenContext, TScreenContextGetter>(sc, ErrorHandling.BreakPoint));
            this.ContextConstructor = contextConstructor;
            this.Tab = tab;
            // The stack starts empty, so the first GetContextOwner call creates the root.
            this.Children = new List<TScreenContextGetter>();
        }
    }
}
