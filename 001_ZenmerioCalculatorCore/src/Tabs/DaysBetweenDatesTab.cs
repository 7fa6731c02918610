/*
 * Defines the standalone Days between Dates tab. Its root screen is a new DaysBetweenDatesContext
 * built with a null parent, and the window context passed in is not used.
 */
using Zenmerio.Common.Graphics.Tabs;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Calculator.Core.Tabs
{
    class DaysBetweenDatesTab : Tab
    {
        public override string DisplayString => "Days between Dates";

        public override TabType TabType => TabType.DaysBetweenDates;

        protected override IScreenContext DoGetRootContext(ITabbedWindowContext mc)
        {
            return new DaysBetweenDatesContext(null);
        }
    }
}
