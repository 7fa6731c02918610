/*
 * Settings tab that returns a new SettingsContext on each call and otherwise uses the base
 * defaults.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Tabs;
namespace Zenmerio.Calculator.Core.Contexts
{
    public class SettingsTab : Tab
    {
        public override string DisplayString => "Settings";

        public override TabType TabType => TabType.Settings;

        public override IScreenContext GetRootContext(MainContext mc) => new SettingsContext();
    }
}
