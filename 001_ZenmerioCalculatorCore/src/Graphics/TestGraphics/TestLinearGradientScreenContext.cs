/*
 * A test screen that shows a TestLinearGradientElement under the title "Linear Gradient".
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics {
	public class TestLinearGradientScreenContext : ScreenContext {
		protected override Common.Graphics.IElement CreateElement() {
			return new TestLinearGradientElement(null);
		}

		public override TitleBarInfo GetTitleBarInfo(bool tryHard) => TitleBarInfos.FromTitles(new string[] { "Linear Gradient" });
	}
}
