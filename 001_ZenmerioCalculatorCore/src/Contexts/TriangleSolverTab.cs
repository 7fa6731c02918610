/*
 * Triangle solver tab whose root screen comes from TriangleSolverContext.New, given the
 * MainContext's shared CalculatorContext. Its icon path works out to
 * TabBarIcons.triangle_solver.png.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Tabs;
namespace Zenmerio.Calculator.Core.Contexts
{
    using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
    using Zenmerio.Calculator.Core.Contexts.TriangleSolver;

    public class TriangleSolverTab : Tab
    {
        public override string DisplayString => "Triangle Solver";

        public override TabType TabType => TabType.TriangleSolver;

        public override IScreenContext GetRootContext(MainContext mc) => TriangleSolverContext.New(mc.CalculatorContext);
    }
}
