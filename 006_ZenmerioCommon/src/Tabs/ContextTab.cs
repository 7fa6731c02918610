/*
 * Tab whose root screen is either a context supplied up front or one built on demand by a factory
 * from the window context. The first constructor can take its label from the context's title bar;
 * the second must be given a label. DoGetRootContext prefers the stored context and uses the
 * factory only when none was supplied.
 */
using Zenmerio.Common.Contexts;
using System;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics.Tabs;

namespace Zenmerio.Common.Tabs
{
    public class ContextTab : Tab
    {
        public string MyDisplayString { get; set; }
        public ContextTab(IScreenContext context, string displayString = null, TabType tabType = TabType.Unknown)
        {
            this.RootContext = context;
            // With no label given, the tab uses the first title of the context's title bar info,
            // requested with tryHard set to true.
            displayString = displayString ?? TitleBarInfoAdditions.FirstTitle(context.GetTitleBarInfo(true), false);
            this.MyDisplayString = displayString;
            this._TabType = tabType;
        }

        public override string DisplayString
        {
            get
            {
                return this.MyDisplayString;
            }
        }

        private Func<ITabbedWindowContext, IScreenContext> CreateScreenContext { get; set; }

        /// <summary>
        /// RootContext stays null here, so every root request goes to the factory.
        /// </summary>
        public ContextTab(Func<ITabbedWindowContext, IScreenContext> createScreenContext, string displayString, TabType tabType = TabType.Unknown)
        {
            this.CreateScreenContext = createScreenContext;
            this.MyDisplayString = displayString;
            this._TabType = tabType;
        }


        public IScreenContext RootContext { get; set; }

        protected override IScreenContext DoGetRootContext(ITabbedWindowContext mc)
        {
            // The factory result is not stored in RootContext, so each call builds a new context.
            // It is invoked through SafeInvoke with BreakPoint error handling.
            IScreenContext answer = this.RootContext ?? this.CreateScreenContext.SafeInvoke(mc, ErrorHandling.BreakPoint);
            return answer;
        }

        /// <summary>
        /// Fixed at construction; TabType.Unknown unless a type is passed.
        /// </summary>
        private TabType _TabType { get; set; }
        public override TabType TabType
        {
            get
            {
                return this._TabType;
            }
        }
    }
}
