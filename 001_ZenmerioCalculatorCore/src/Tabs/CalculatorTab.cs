/*
 * Defines the Calculator tab. Its root screen is not constructed here; the tab returns whatever
 * the window context's CalculatorContext property holds.
 */
using Zenmerio.Common.Graphics.Tabs;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Calculator.Core.Tabs
{
    class CalculatorTab : GenericCalculatorTab
    {
        public override string DisplayString => "Calculator";

        public override TabType TabType => TabType.Calculator;

        public override IScreenContext CreateRootCalculatorContext(CalculatorWindowContext mc)
        {
            return mc.CalculatorContext;
        }
    }
}
