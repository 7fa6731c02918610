/*
 * Builds a test screen that wraps an InvalidationTestContainerElement with two buttons. One
 * toggles the container, and the other pushes a scroll test screen.
 */
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal class InvalidationTestScreenContext : ScreenContext
    {
        protected override IElement CreateElement()
        {
            var content = new InvalidationTestContainerElement(null);

            var toggle = new TestWrapperElementButtonModel("toggle", () => content.Toggle());
            // Push is called on this context with a new instance each time, so every tap opens a
            // fresh ScrollTestScreenContext.
            var scroll = new TestWrapperElementButtonModel("scroll test",
                () => this.Push(new ScrollTestScreenContext()));
            var element = TestWrapperElementWithButtons.FromContentAndButtonModels(
                null, content, new[] {toggle, scroll});
            return element;
        }

        public InvalidationTestScreenContext()
        {
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles("Invalidation");
        }
    }
}
