/*
 * Defines the Settings tab. Each call for its root screen creates a new CalculatorSettingsContext
 * for the given calculator window.
 */
using Zenmerio.Common.Graphics.Tabs;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Calculator.Core.Tabs
{
	class SettingsTab : GenericCalculatorTab
    {
        public override string DisplayString => "Settings";

        public override TabType TabType => TabType.Settings;

        public override IScreenContext CreateRootCalculatorContext(CalculatorWindowContext window)
        {
            return new CalculatorSettingsContext(window);
        }
    }
}
