/*
 * Defines the Polynomial Solvers tab. Each call for its root screen builds a new
 * PolynomialSolverListContext from the calculator window context.
 */
using Zenmerio.Common.Graphics.Tabs;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Calculator.Core.Tabs
{
    class PolynomialSolverTab : GenericCalculatorTab
    {
        public override string DisplayString => "Polynomial Solvers";

        public override TabType TabType => TabType.PolynomialSolver;

        public override IScreenContext CreateRootCalculatorContext(CalculatorWindowContext mc)
        {
            return new PolynomialSolverListContext(mc);
        }
    }
}
