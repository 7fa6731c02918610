/*
 * Defines the tab for the days-between-dates screen, supplying its label, its tab type and the
 * root context that opens when it is selected.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Tabs;
namespace Zenmerio.Calculator.Core.Contexts
{
    public class DaysBetweenDatesTab:Tab
    {
        public DaysBetweenDatesTab()
        {
        }

        public override string DisplayString
        {
            get
            {
                return "Days between Dates";
            }
        }

        public override TabType TabType
        {
            get
            {
                return TabType.DaysBetweenDates;
            }
        }

        /// <summary>
        /// The passed main context goes unused; each call builds a fresh days-between-dates context
        /// with a null argument.
        /// </summary>
        public override IScreenContext GetRootContext(Contexts.MainContext mc)
        {
            return new DaysBetweenDatesContext(null);
        }

    }
}
