/*
 * A developer screen that shows a drawing test element with three buttons, for text, images and
 * effects, each pushing a further test screen. It also holds the window model taken from the
 * window that created it and hands it out through IGetWindowModel. The screen passes itself to the
 * text test screen it creates.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Contexts
{
    class TestDrawingScreenContext : ScreenContext, IGetWindowModel
    {
        private CalculatorWindowModel _WindowModel;
        public CalculatorWindowModel GetWindowModel()
        {
            return _WindowModel;
        }

        public TestDrawingScreenContext(IGetWindowModel window)
        {
            // The window model is read once at construction and never refreshed, so GetWindowModel
            // returns this same object for the life of the screen.
            this._WindowModel = window.GetWindowModel();

        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles("Drawing tests");
        }

        protected override IElement CreateElement()
        {
            var element = new TestDrawingElement(null);

            var textModel = TestWrapperElementButtonModels.PushContext(
                this,
                "text",
                () => new TextTestScreenContext(this)
                );
            var imageModel = TestWrapperElementButtonModels.PushContext(
                this,
                "images",
                () => new TestNinePatchScreenContext()
                );

            var effectsModel = TestWrapperElementButtonModels.PushContext(
                this,
                "effects",
                () => new DrawingEffectsMenuContext()
                );

            return TestWrapperElementWithButtons.FromContentAndButtonModels(
                null,
                element,
                textModel, imageModel, effectsModel
                );
        }
    }
}
