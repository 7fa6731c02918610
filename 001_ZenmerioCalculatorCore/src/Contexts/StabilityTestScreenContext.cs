/*
 * Shows a StabilityTestElement inside the standard test wrapper but with no buttons.
 */
using System;
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal class StabilityTestScreenContext : ScreenContext
    {
        protected override IElement CreateElement()
        {
            var content = new StabilityTestElement(null);
            // Array.Empty gives the wrapper zero buttons. The content still goes through
            // FromContentAndButtonModels, the same way it does in the screens that have buttons.
            return TestWrapperElementWithButtons.FromContentAndButtonModels(null,content, Array.Empty<TestWrapperElementButtonModel>());
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles("Stability");
        }

        public StabilityTestScreenContext()
        {
        }
    }
}
