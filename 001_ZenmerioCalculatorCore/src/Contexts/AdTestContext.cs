/*
 * A developer screen that shows a text element saying whether the current calculator family app
 * type could have ads, and places its ad bar at the bottom. Its title bar has two buttons, and
 * each one pushes a further screen onto the navigation stack.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class AdTestContext : ScreenContext
    {
        public AdTestContext()
        {
        }

        public override Common.Graphics.Bars.BarPositioningStrategy GetAdPositioningStrategy()
        {
            return Common.Graphics.Bars.BarPositioningStrategies.Bottom;
        }

        protected override IElement CreateElement()
        {

            // The label depends only on whether the app type's HasAds result could be true; no
            // actual ad is drawn here.
            var text = CalculatorFamilyAppType.CurrentCalculatorFamilyApp.HasAds().CouldBeTrue() ? "Ad here" : "Ad disabled by appType subclass";
            var element = new TextElement(null, text, CommonFonts.CurrentExpressionFont(float.NaN));

            return element;
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.WithButtons("Ad test", "dummy resizing", "left");
        }

        public override void RightButtonPressed()
        {
            var vc = new DummyResizingTestContext();
            this.Push(vc);
        }

        public override void LeftButtonPressed()
        {
            var content = TextScreenContexts.FromContent("You hit the left button", new [] { "Left child" });
            this.Push(content);
        }
    }
}
