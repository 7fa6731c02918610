/*
 * Enumerates the kinds of screen context the program tells apart, from calculator, graph and table
 * screens to lists, settings, web views, Unknown and Unimplemented.
 */
namespace Zenmerio.Common.Contexts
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
		Web,
		Root,
		SimpleWebView,
		TransparentNavigationBar
	}
}
