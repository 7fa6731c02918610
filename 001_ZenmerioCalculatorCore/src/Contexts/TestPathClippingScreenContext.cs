/*
 * A developer screen whose content is a single path-clipping test element, shown under the title
 * "Path Clipping"; it relies on the implicit parameterless constructor.
 */
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class TestPathClippingScreenContext : ScreenContext
    {
        protected override IElement CreateElement()
        {
            return new TestPathClippingElement(null);
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles("Path Clipping");
        }
    }
}
