/*
 * Provides the app's top-level tab contexts. Four of them are created on first access and cached
 * in static fields, so later reads return that same instance. CreateCalculator instead builds a
 * new calculator tab context on every call.
 */
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Tabs;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Tabs
{
    static class TabContexts
    {
        static TabContext _TriangleSolver, _DaysBetweenDates,
            _FrontEndTest, _TransformTheCat;

        public static TabContext CreateCalculator() {
            return new CalculatorMultipleTabContext();
        }

        public static TabContext TransformTheCat => _TransformTheCat
            ?? (_TransformTheCat = new TransformTheCatMultipleTabContext());

        public static TabContext TriangleSolver => _TriangleSolver
            ?? (_TriangleSolver = new SingleTabContext(new TriangleSolverTab()));

        public static TabContext DaysBetweenDates => _DaysBetweenDates
            ?? (_DaysBetweenDates = new SingleTabContext(new DaysBetweenDatesTab()));

        public static TabContext FrontEndTest => _FrontEndTest
            ?? (_FrontEndTest = new FrontEndTestMultipleTabContext());
    }
}
