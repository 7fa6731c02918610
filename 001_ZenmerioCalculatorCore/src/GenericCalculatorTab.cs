/*
 * Base for calculator tabs that builds each tab's root screen context from a
 * CalculatorWindowContext. DoGetRootContext asks GetLoadStyle how to load, then either calls
 * CreateRootCalculatorContext at once or wraps that call in an AsyncLoadingScreenContext that runs
 * it later. A null context at that point falls back to an error screen. Subclasses supply
 * CreateRootCalculatorContext and may override GetLoadStyle and TopContextIsWeb.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Calculator.Core
{
	public abstract class GenericCalculatorTab : Tab
	{
        public GenericCalculatorTab() : base()
        {
        }

		// UIWebView crashes if it is not loaded up front and can cause instability
		// In general, subclasse should override this to avoid crashes & bad behaviour
		public virtual bool TopContextIsWeb()
		{
			return false;
		}

        public virtual ContextLoadStyle GetLoadStyle(ITabbedWindowContext mc)
		{
            // The window's first tab loads synchronously; every other tab loads asynchronously,
            // starting later.
            if(this == mc.GetTabContext().Tabs.SafeFirstOrDefault())
			{
                return ContextLoadStyle.Synchronous;
			}

            return ContextLoadStyle.AsynchronousStartLater;
		}


        protected sealed override IScreenContext DoGetRootContext(ITabbedWindowContext mc)
		{
            // Mildly nicer than doing it manually
            var window = mc as CalculatorWindowContext;

            IScreenContext tabContext = null;
            if (CommonDebug.ReturningNullCheck(window))
            {
                var loadStyle = GetLoadStyle(mc);
                bool topContextIsWeb = TopContextIsWeb();
                switch (loadStyle)
                {
                    case ContextLoadStyle.AsynchronousStartImmediately:
                        // The boolean distinguishes starting the load immediately from starting
                        // later; the lambda defers CreateRootCalculatorContext until the load
                        // runs.
                        tabContext = new AsyncLoadingScreenContext(() => CreateRootCalculatorContext(window), true, topContextIsWeb);
                        break;
                    case ContextLoadStyle.AsynchronousStartLater:
                        tabContext = new AsyncLoadingScreenContext(() => CreateRootCalculatorContext(window), false, topContextIsWeb);
                        break;
                    case ContextLoadStyle.Synchronous:
                        tabContext = CreateRootCalculatorContext(window);
                        break;
                }
            }

            // Reached when ReturningNullCheck rejects the window, no case matches the load style,
            // or synchronous creation returned null.
            if (tabContext == null)
            {
                // True error
                tabContext = TextScreenContexts.Error("Failed to get the context", this);
            }

            (tabContext as AsyncLoadingScreenContext)?.SetDebugTab(this);

            return tabContext;
		}

        public abstract IScreenContext CreateRootCalculatorContext(CalculatorWindowContext window);
	}
}
