/*
 * A developer screen showing one text-baseline test element; its title bar info is built directly,
 * with the title "Text baseline" and two null values, rather than through TitleBarInfos.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class TextBaselineScreenContext : ScreenContext
    {
        public TextBaselineScreenContext()
        {

        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return new TitleBarInfo("Text baseline", null, null);
        }

        protected override IElement CreateElement()
        {
            return new TestTextBaselineElement(null);
        }
    }
}
