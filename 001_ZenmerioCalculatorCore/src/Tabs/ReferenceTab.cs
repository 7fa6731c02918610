/*
 * Defines the Reference tab. Its root screen is not constructed here; it is fetched from the
 * window's reference contexts through GetReferenceContextsViaWM and GetRoot, given the same
 * window.
 */
using Zenmerio.Common.Graphics.Tabs;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Calculator.Core.Tabs
{
    public class ReferenceTab : GenericCalculatorTab
    {
        public override string DisplayString => "Reference";

        public override TabType TabType => TabType.Reference;

        public override IScreenContext CreateRootCalculatorContext(CalculatorWindowContext window) {
            return window.GetReferenceContextsViaWM().GetRoot(window);
        }
    }
}
