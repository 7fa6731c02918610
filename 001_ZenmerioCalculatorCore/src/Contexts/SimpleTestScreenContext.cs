/*
 * Shows a single plain Element with a red background under the title "Red screen".
 */
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal class SimpleTestScreenContext : ScreenContext
    {
        protected override IElement CreateElement()
        {
            // The element has no children. Its red background is all that the screen draws.
            var element = new Element(null);
            element.SetBackgroundColor(Color.Red); 
            return element;
        }
        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles("Red screen");
        }

        public SimpleTestScreenContext()
        {
        }
    }
}
