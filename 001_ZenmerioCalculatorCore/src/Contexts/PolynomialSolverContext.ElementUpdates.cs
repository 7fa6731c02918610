/*
 * Drives the polynomial solver screen: it pushes coefficient edits into the solver element, finds
 * and orders the roots when asked, and reports the screen type. UpdateExpression and Solve both
 * fetch the element through GetPolynomialSolverElement on every call instead of holding a
 * reference to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common.Maths;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Math = System.Math;

namespace Zenmerio.Calculator.Core.Contexts
{
    partial class PolynomialSolverContext
    {
        /// <summary>
        /// The parent must also implement IGetWindowModel, because the explicit cast throws
        /// otherwise.
        /// </summary>
        public PolynomialSolverContext(IScreenContext parent, int degree)
            : this((IGetWindowModel)parent)
        {
            // Binds the keys, then sets Degree and adds one field per coefficient.
            Initialize(degree);
        }

        public int Degree {get;set;}

        public void UpdateExpression(int i, IGetDisplay<AbstractExpressionUIState> stateGetter)
        {
            var element = GetPolynomialSolverElement();
            var current = CurrentExpressionIndex;
            var state = stateGetter.GetDisplay() as TextExpressionUIState;
            // Only the field at CurrentExpressionIndex keeps its editing flag; with current 1 and
            // i 2, the state for field 2 is marked not editing before the element receives it.
            if (i != current)
            { state.Editing = false; }
            element.UpdateExpression(i, state);
        }

        public void Solve()
        {
            var allRoots = GetAllRoots();
            // A null result ends the call and leaves the shown solution unchanged.
            if (allRoots == null) { return; }
            SortRoots(allRoots);
            var element = GetPolynomialSolverElement();
            element.UpdateSolution(allRoots);
        }

        public override bool CanHaveAd()
        {
            return true;
        }

        public override ScreenContextType GetScreenContextType()
        {
            return ScreenContextType.PolynomialSolver;
        }
    }
}
