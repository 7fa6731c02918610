/*
 * Defines the Equations tab. Each call for its root screen builds a new EquationsTabWrapperContext
 * around the given calculator window.
 */
using Zenmerio.Common.Graphics.Tabs;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Calculator.Core.Tabs
{
    class EquationsTab : GenericCalculatorTab
    {
        public override string DisplayString => "Equations";

        public override TabType TabType => TabType.Equations;

        public override IScreenContext CreateRootCalculatorContext(CalculatorWindowContext window)
        {
            return new EquationsTabWrapperContext(window);
        }
    }
}
