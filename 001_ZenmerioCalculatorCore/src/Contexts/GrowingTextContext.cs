/*
 * Builds a test screen around a GrowingTextElement with three buttons. Two of them change the text
 * content or its font, and the third relays out the element in place.
 */
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal class GrowingTextContext : ScreenContext
    {
        public GrowingTextContext()
        {
        }
        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles("Growing text");
        }
        protected override IElement CreateElement()
        {
            var content = new GrowingTextElement(null);
            
            // Grow and GrowFont only change the element. The separate relayout button is the one
            // that calls ReLayoutInPlace.
            var more = new TestWrapperElementButtonModel("more", () => content.Grow());
            var larger = new TestWrapperElementButtonModel("larger", () => content.GrowFont());
            var relayout = new TestWrapperElementButtonModel("relayout", () => { content.ReLayoutInPlace(); });
            
            // The content is passed directly, with a null first argument, and the buttons are
            // ordered more, larger, relayout.
            var element = TestWrapperElementWithButtons.FromContentAndButtonModels(null, content, new[]
            {
                more,larger,relayout
            });
            return element; 
        }
    }
}
