/*
 * Screen that shows a string-positioning test element inside a wrapper with four buttons, each
 * pushing a related text test: baseline, rotated, growing and cursor. It stores the window model
 * taken from the IGetWindowModel passed at construction and returns it through GetWindowModel.
 */
using Zenmerio.Common;
namespace Zenmerio.Calculator.Core.Contexts
{
    using Common;
    using Common.Contexts;
    using Common.Debugging;
    using Common.Graphics;
    using Common.Navigation;
    using Core.Graphics.TestGraphics;

    class TextTestScreenContext : ScreenContext, IWindowScreenContext, IGetWindowModel
    {
        public TextTestScreenContext(IGetWindowModel window)
        {
            // The window model is read once here, so a null window argument throws at
            // construction.
            this._WindowModel = window.GetWindowModel();
        }

        private CalculatorWindowModel _WindowModel { get; set; }

        public CalculatorWindowModel GetWindowModel()
        {
            return this._WindowModel;
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles(new[] { "Text positioning" });
        }

        public void PushGrowingText()
        {
            this.Push(new GrowingTextContext(), false);
        }

        protected override IElement CreateElement()
        {
            IElement child = new Core.Graphics.TestGraphics.TestStringPositioningElement(null);
            var pushRotatedModel = TestWrapperElementButtonModels.PushContext(this, "Rotated", () => new RotatedTextTestScreenContext());
            var pushGrowingModel = TestWrapperElementButtonModels.PushContext(this, "Growing", () =>
            {
                var result = new GrowingTextContext();
                return result;
            }
            );
            // The cursor test is the only one built from this screen itself, through its New
            // factory.
            var pushCursorModel = TestWrapperElementButtonModels.PushContext(this, "Cursor", () => TestCursorPositioningContext.New(this));
            var pushBaselineModel = TestWrapperElementButtonModels.PushContext(this, "Baseline", () => new TextBaselineScreenContext());
            // Buttons are passed in the order Baseline, Rotated, Growing, Cursor, which differs
            // from the order they are created above.
            return TestWrapperElementWithButtons.FromContentAndButtonModels(null, child, pushBaselineModel, pushRotatedModel, pushGrowingModel, pushCursorModel);
        }
    }
}
