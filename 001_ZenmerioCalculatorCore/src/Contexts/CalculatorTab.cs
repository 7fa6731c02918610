/*
 * Calculator tab with no title. Unlike tabs that build a new screen context on each call, it
 * returns the MainContext's existing CalculatorContext.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Tabs;
namespace Zenmerio.Calculator.Core.Contexts
{
    public class CalculatorTab : Tab
    {
        public override bool WantsTitle => false;

        public override string DisplayString => "Calculator";

        public override TabType TabType => TabType.Calculator;

        public override IScreenContext GetRootContext(MainContext mc) => mc.CalculatorContext;
    }
}
