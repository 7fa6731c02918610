/*
 * Graph tab without a title whose root screen is a fresh GraphOrPlotScreenContext on each call.
 * Its icon path derives from "Graph", giving TabBarIcons.graph.png.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Tabs;
namespace Zenmerio.Calculator.Core.Contexts
{
    using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

    public class GraphTab : Tab
    {
        public override string DisplayString => "Graph";

        public override bool WantsTitle => false;

        public override TabType TabType => TabType.Graph;

        public override IScreenContext GetRootContext(MainContext mc) => new GraphOrPlotScreenContext();
    }
}
