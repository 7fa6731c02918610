using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;
using Zenmerio.Common.Graphics.Tabs;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Factories for tabs that show a single fixed screen.
    /// </summary>
    public static class ContextTabs
    {
        /// <summary>
        /// The debug console; only include them in developers builds of the app
        /// </summary>
        public static ContextTab DebugConsole()
        {
            return new ContextTab(DebugConsoleContexts.Default, "Debug Console", TabType.OLD_DEPRECATED_TAB_DEBUG);
        }

        public static ContextTab Help()
        {
            return new ContextTab(new CalculatorHelpContext(), "Help", TabType.HELP);
        }

        // Specific to Mac promotions
        public static ContextTab Mac()
        {
            return new ContextTab(SpecificWebScreenContexts.AboutMacApp(), "Mac version", TabType.PROMOTE);
        }
    }
}
