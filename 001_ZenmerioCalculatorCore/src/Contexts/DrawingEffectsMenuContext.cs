/*
 * A developer menu screen that wraps an empty placeholder element with three buttons. Each button
 * pushes a separate drawing-effect test screen: path clipping, linear gradient or blend modes.
 */
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class DrawingEffectsMenuContext : ScreenContext
    {
        public DrawingEffectsMenuContext()
        {

        }

        protected override IElement CreateElement()
        {
            var element = new Element(null);

            // Each target screen is given as a factory rather than an instance, so none of the
            // three test contexts is created while this menu is being built.
            var gradientModel = TestWrapperElementButtonModels.PushContext(
                this,
                "gradient",
                () => new TestLinearGradientScreenContext()
                );

            var clippingModel = TestWrapperElementButtonModels.PushContext(
                this,
                "clipping",
                () => new TestPathClippingScreenContext()
                );

            var blendModeModel = TestWrapperElementButtonModels.PushContext(
                this,
                "blend modes",
                () => new BlendModeTestScreenContext()
                );

            // The buttons are passed with clipping first and gradient second, which is not the
            // order in which the models are created above.
            return TestWrapperElementWithButtons.FromContentAndButtonModels(
                null,
                element,
                clippingModel,
                gradientModel,
                blendModeModel
                );
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles("Drawing effects");
        }
    }
}
