/*
 * Builds a test screen around an ExperienceTestScrollContainerElement with five buttons. One
 * button enlarges the content, and the other four scroll it to one of its corners. Every callback
 * acts on the same container instance.
 */
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal class ScrollTestScreenContext : ScreenContext
    {
        protected override IElement CreateElement()
        {
            var content = new ExperienceTestScrollContainerElement(null);

            // Growing the content gives the container more area to scroll through, which the
            // corner buttons then move across.
            var grow = new TestWrapperElementButtonModel("grow", () => content.GrowContent());
            var scrollTL = new TestWrapperElementButtonModel("TopLeft", () => content.ScrollToTopLeft());
            var scrollTR = new TestWrapperElementButtonModel("TopRight", () => content.ScrollToTopRight());
            var scrollBL = new TestWrapperElementButtonModel("BottomLeft", () => content.ScrollToBottomLeft());
            var scrollBR = new TestWrapperElementButtonModel("BottomRight", () => content.ScrollToBottomRight());
            // Buttons are ordered grow, TopLeft, TopRight, BottomLeft, BottomRight.
            var element = TestWrapperElementWithButtons.FromContentAndButtonModels(
                null, content, new[] {grow, scrollTL, scrollTR, scrollBL, scrollBR});
            return element;
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles("Scroll test");
        }

        public ScrollTestScreenContext()
        {
        }
    }
}
