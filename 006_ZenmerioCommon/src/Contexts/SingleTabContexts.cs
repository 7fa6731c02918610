/*
 * Wraps one screen in a single-tab context: it first builds a ContextTab of type Single with the
 * given title, then hands that tab to a new SingleTabContext.
 */
using Zenmerio.Common.Graphics.Tabs;
using System;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Common.Contexts {
    public static class SingleTabContexts {
        public static SingleTabContext FromScreen(IScreenContext screen, string title) {
            
            ContextTab tab = new ContextTab(screen, title, TabType.Single);
            var r = new SingleTabContext(tab);            
            return r;
        }
    }
}
