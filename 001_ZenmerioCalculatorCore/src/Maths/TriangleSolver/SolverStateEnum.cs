/*
 * The outcomes of a triangle solve: not yet tried, too few values, one solution, two solutions,
 * infinitely many solutions, or one of three reasons for no solution.
 */
namespace Zenmerio.Calculator.Core.Maths.TriangleSolver
{
    public enum SolverStateEnum
    {
        /// <summary>
        /// Unattempted is 0, so a state that was never set reads as Unattempted.
        /// </summary>
        Unattempted,
        NotEnoughValues,
        OneSolution,
        /// <summary>
        /// With two solutions, Primary and Secondary mark which of the two the state refers to.
        /// </summary>
        TwoSolutionsPrimary,
        TwoSolutionsSecondary,
        InfinitelyManySolutions,
        NoSolutionsAngleSumGreaterThan180Degrees,
        NoSolutionsTriangleInequality,
        NoSolutionsSSASideTooShortToReach
    }
}
