/*
 * Three shared tab contexts made at type initialization: the multi-tab calculator, plus single-tab
 * contexts for the triangle solver and days-between-dates tabs.
 */
namespace Zenmerio.Calculator.Core.Contexts
{
    public static class TabContexts
    {
        #region Fields

        public static TabContext Calculator { get; } = new MultipleTabContext();
        public static TabContext TriangleSolver { get; } = new SingleTabContext(new TriangleSolverTab());
        public static TabContext DaysBetweenDates { get; } = new SingleTabContext(new DaysBetweenDatesTab());

        #endregion Fields
    }
}
