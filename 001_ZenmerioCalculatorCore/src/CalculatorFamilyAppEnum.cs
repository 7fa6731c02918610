/*
 * Names six apps of the calculator family, valued 0 through 5 in declared order.
 */
namespace Zenmerio.Calculator.Core
{
    public enum CalculatorFamilyAppEnum
    {
        FreeCalculator, 
        ProCalculator,
        DaysBetweenDates,
        TriangleSolver,
        FrontEndTest,
        TransformTheCat
    }
}
