/*
 * The two phases of a solver context: the user is entering values, or the context is displaying a
 * solution.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Common;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Maths;
using Zenmerio.Common.SystemKeyboard;

namespace Zenmerio.Calculator.Core.Contexts.TriangleSolver
{
    public enum SolverContextState
    {
        EnteringValues, DisplayingSolution
    }
}
