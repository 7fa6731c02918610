/*
 * A developer screen that shows a nine-patch image test element with two buttons: one pushes an
 * alpha-only image test and the other pushes a non-stretch image test.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Contexts
{
    class TestNinePatchScreenContext : ScreenContext
    {
        public TestNinePatchScreenContext()
        {

        }

        /// <summary>
        /// Pushes a fresh non-stretch image test screen directly, the same kind of screen that the
        /// Nonstretch button builds through its factory.
        /// </summary>
        public void PushNonStretchContext()
        {
            var model = new TestNonstretchImageScreenContext();
            this.Push(model);
        }

        protected override IElement CreateElement()
        {
            var element = new TestNinePatchElement(null);

            // The factories are not called here, so neither image test screen is created while
            // this element is built.
            var alphaModel = TestWrapperElementButtonModels.PushContext(
                this,
                "Alpha only",
                () => new TestAlphaImageScreenContext()
                );

            var nonstretchModel = TestWrapperElementButtonModels.PushContext(
                    this,
                    "Nonstretch",
                    () => new TestNonstretchImageScreenContext()
                );

            return TestWrapperElementWithButtons.FromContentAndButtonModels(
                null,
                element,
                alphaModel,
                nonstretchModel
                );
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles("9 patch");
        }
    }
}
