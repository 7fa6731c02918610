/*
 * Kinds of screen a context reports through IScreenContext.GetScreenContextType; Unknown,
 * Unimplemented and Other cover screens without their own kind.
 */
namespace Zenmerio.Calculator.Core.Contexts
{
	public enum ScreenContextType
	{
		Calculator,
		Data,
		DaysBetweenDates,
		DeveloperOptions,
		Equation,
		EquationList,
		FunctionList,
		GenericList,
		ListMultiPickDetail,
		ListPickDetail,
		Graph,
		Matrix,
		Other,
		PolynomialSolver,
		PolynomialSolverList,
		Reference,
		Settings,
		StatsPlot,
		Table,
		Text,
		TriangleSolver,
		Unimplemented,
		UnitConverter,
		Unknown,
		Web
	}
}
