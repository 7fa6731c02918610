/*
 * Tab kinds with explicit byte values from 0 to 10, so reordering members never changes their
 * stored numbers.
 */
namespace Zenmerio.Common.Graphics.Tabs
{
    public enum TabType : byte
    {
        Calculator = 0,
        DaysBetweenDates = 1,
        Equations = 2,
        Graph = 3,
        PolynomialSolver = 4,
        Reference = 5,
        Table = 6,
        Settings = 7,
        TriangleSolver = 8,
        Data = 9,
        Test = 10
    }
}
