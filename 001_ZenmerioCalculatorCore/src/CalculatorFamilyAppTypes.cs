/*
 * Holds one shared instance of each calculator-family app type in static fields created on first
 * use; the free and pro calculators keep their concrete types for callers.
 */
namespace Zenmerio.Calculator.Core
{
	public static class CalculatorFamilyAppTypes
	{
		public static CalculatorAppType FreeCalculator = new CalculatorAppType();
		public static ProCalculatorAppType ProCalculator = new ProCalculatorAppType();
		public static CalculatorFamilyAppType TriangleSolver = new TriangleSolverAppType();
		public static CalculatorFamilyAppType DaysBetweenDates = new DaysBetweenDatesAppType();
		public static CalculatorFamilyAppType FrontEndTest = new FrontEndTestAppType();
		public static CalculatorFamilyAppType TransformTheCat = new TransformTheCatAppType();
	}
}
