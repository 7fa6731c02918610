/*
 * Outcome of a triangle solve: not yet tried, too few values, one solution, two solutions,
 * infinitely many, or overdetermined. It can also be one of three named reasons why no triangle
 * exists.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Maths.TriangleSolver
{
    public enum TriangleSolverState
    {
        Unattempted,
        NotEnoughValues,
        OneSolution,
        TwoSolutionsSmall,
        TwoSolutionsBig,
        InfinitelyManySolutions,
        NoSolutionsAngleSumGreaterThan180Degrees,
        NoSolutionsTriangleInequality,
        NoSolutionsSSASideTooShortToReach,
        Overdetermined
    }
}
