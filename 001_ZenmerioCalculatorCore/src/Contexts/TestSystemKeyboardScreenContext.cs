/*
 * Shows a single TestSystemKeyboardElement under the title "System Keyboard", with no buttons.
 */
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class TestSystemKeyboardScreenContext : ScreenContext
    {
        public TestSystemKeyboardScreenContext()
        {
        }
        protected override IElement CreateElement()
        {
            // The element is returned directly, without the button wrapper.
            var element = new TestSystemKeyboardElement(null);
            return element; 
        }
        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles("System Keyboard");
        }
    }
}
