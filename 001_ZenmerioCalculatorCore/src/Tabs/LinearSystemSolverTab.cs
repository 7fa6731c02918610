/*
 * Defines the System Solver tab. Its root screen comes from the SystemOfEquationsContext.New
 * factory, given the calculator window, rather than from a constructor call.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;
using Zenmerio.Common.Graphics.Tabs;

namespace Zenmerio.Calculator.Core.Tabs
{
    public class LinearSystemSolverTab : GenericCalculatorTab
    {
        public override string DisplayString => "System Solver";

        public override TabType TabType => TabType.LinearSystemSolver;

        public override IScreenContext CreateRootCalculatorContext(CalculatorWindowContext window) {
            return SystemOfEquationsContext.New(window);
        }
    }
}
