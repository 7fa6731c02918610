/*
 * Shows a TestTapGestureContainerElement. Its title is built from the current operating system's
 * tap verb followed by " Gesture".
 */
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class TestTapGestureScreenContext : ScreenContext
    {
        public TestTapGestureScreenContext()
        {
        }
        protected override IElement CreateElement()
        {
            var element = new TestTapGestureContainerElement(null);
            return element; 
        }
        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            // The verb is read each time the title bar info is requested, from
            // WJOperatingSystem.Current.
            var gestureName = WJOperatingSystem.Current.TapVerb();
            return TitleBarInfos.FromTitles(gestureName + " Gesture");
        }
    }
}
