/*
 * A developer screen whose whole content is a single blend-mode test element, titled "Blend mode
 * test", with no buttons or other behaviour of its own.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Contexts
{
    class BlendModeTestScreenContext : ScreenContext
    {
        public BlendModeTestScreenContext()
        {

        }

        protected override IElement CreateElement()
        {
            return new TestBlendModeElement(null);
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles("Blend mode test");
        }
    }
}
