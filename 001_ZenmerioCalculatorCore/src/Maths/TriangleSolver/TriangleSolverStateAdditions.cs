/*
 * Extension methods that interpret a triangle solver state: whether it counts as solved, which of
 * two solutions to show, and what instructions to give the user. Only OneSolution and the two
 * two-solution states count as solved. InfinitelyManySolutions does not, so the model keeps the
 * cursor shown for it.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System;

namespace Zenmerio.Calculator.Core.Maths.TriangleSolver
{
	internal static class TriangleSolverStateAdditions
	{
		static public bool IsSolved(this TriangleSolverState state)
		{
			switch (state)
			{
				case TriangleSolverState.Unattempted: return false;
				case TriangleSolverState.NotEnoughValues: return false;

				case TriangleSolverState.OneSolution: return true;
				case TriangleSolverState.TwoSolutionsSmall: return true;
				case TriangleSolverState.TwoSolutionsBig: return true;
				case TriangleSolverState.NoSolutionsAngleSumGreaterThan180Degrees: return false;
				case TriangleSolverState.NoSolutionsSSASideTooShortToReach: return false;
				case TriangleSolverState.NoSolutionsTriangleInequality: return false;
				case TriangleSolverState.InfinitelyManySolutions: return false;
				case TriangleSolverState.Overdetermined: return false;

				// States not listed count as unsolved here rather than throwing.
				default: return false;
			}
		}

		static public bool UseLargeTriangleIfTwoSolutions(this TriangleSolverState state)
		{
			// Every state except TwoSolutionsSmall selects the large triangle, including unsolved
			// states, so the first solve defaults to the large one.
			return (state != TriangleSolverState.TwoSolutionsSmall);
		}

		static public string Instructions(this TriangleSolverState state)
		{
			// The current platform's tap verb is built into the two-solution message that tells
			// the user how to toggle.
			var tapToggle = WJOperatingSystem.Current.TapVerb(true);
			var result1 = "Enter three values, including at least one side.  Use degrees for angles.";
			var result2a = "There is one solution.";
			var result2b = $"There are two solutions.  {tapToggle} the triangle to toggle.";
			var result3 = "There are no solutions, because the angles have to add up to 180°.";
			var result4 = "There are no solutions, because one side is longer than the other two combined.";
			var result5 = "There are no solutions, because the unanchored side is too short to reach the opposite edge.";
			var result6 = "Overdetermined -- need only 3 values.";
			System.String result = null;
			switch (state)
			{
				case TriangleSolverState.Unattempted: result = result1; break;
				case TriangleSolverState.NotEnoughValues: result = result1; break;

				case TriangleSolverState.OneSolution: result = result2a; break;
				case TriangleSolverState.TwoSolutionsSmall: result = result2b; break;
				case TriangleSolverState.TwoSolutionsBig: result = result2b; break;
				case TriangleSolverState.NoSolutionsAngleSumGreaterThan180Degrees: result = result3; break;
				case TriangleSolverState.NoSolutionsSSASideTooShortToReach: result = result5; break;
				case TriangleSolverState.NoSolutionsTriangleInequality: result = result4; break;
				// Infinitely many solutions reuses the entry prompt, which asks for at least one
				// side.
				case TriangleSolverState.InfinitelyManySolutions: result = result1; break;
				case TriangleSolverState.Overdetermined: result = result6; break;

				// Unlike IsSolved, which returns false for an unknown state, this method throws.
				default: throw new BreakingException();
			}
			return result;
		}
	}
}
