/*
 * Reports whether a solver state is any of the three solution states: one solution, or either of
 * two.
 */
namespace Zenmerio.Calculator.Core.Maths.TriangleSolver
{
	public static class SolverStateAdditions
	{
		public static bool IsSolved(this SolverStateEnum state)
		{
			switch (state)
			{
				case SolverStateEnum.OneSolution:
				case SolverStateEnum.TwoSolutionsPrimary:
				case SolverStateEnum.TwoSolutionsSecondary:
					return true;
				// Every other state, including values added to the enum later, counts as unsolved.
				default:
					return false;
			}
		}
	}
}
