/*
 * Defines the Graph tab. Each call for its root screen returns a new GraphOrPlotScreenContext
 * bound to the calculator window passed in.
 */
using Zenmerio.Common.Graphics.Tabs;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Calculator.Core.Tabs
{
    class GraphTab : GenericCalculatorTab
    {
        public override string DisplayString => "Graph";

        public override TabType TabType => TabType.Graph;

        public override IScreenContext CreateRootCalculatorContext(CalculatorWindowContext window)
        {
            return new GraphOrPlotScreenContext(window);
        }
    }
}
