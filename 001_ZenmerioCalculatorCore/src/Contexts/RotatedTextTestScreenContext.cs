/*
 * A developer screen that shows only a rotated-string positioning test element under the title
 * "Rotated Text", with no title-bar buttons or behaviour beyond building that element.
 */
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    class RotatedTextTestScreenContext : ScreenContext
    {

        public RotatedTextTestScreenContext()
        {

        }

        protected override IElement CreateElement()
        {
            return new TestRotatedStringPositioningElement(null);
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles("Rotated Text");
        }
    }
}
