/*
 * Defines the Triangle Solver tab, which both the main calculator tab list and the standalone
 * triangle-solver context use. Its root screen comes from TriangleSolverContext.New, given the
 * calculator window.
 */
using Zenmerio.Common.Graphics.Tabs;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.TriangleSolver;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Calculator.Core.Tabs
{
    class TriangleSolverTab : GenericCalculatorTab
    {
        public override string DisplayString => "Triangle Solver";

        public override TabType TabType => TabType.TriangleSolver;

        public override IScreenContext CreateRootCalculatorContext(CalculatorWindowContext mc)
        {
            return TriangleSolverContext.New(mc);
        }
    }
}
