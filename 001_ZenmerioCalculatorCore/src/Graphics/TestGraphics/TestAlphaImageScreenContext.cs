/*
 * A test screen that shows a TestAlphaImageElement under the title "Alpha images".
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics {
	public class TestAlphaImageScreenContext : ScreenContext {
		protected override Common.Graphics.IElement CreateElement() {
			return new TestAlphaImageElement(null);
		}

		public override TitleBarInfo GetTitleBarInfo(bool tryHard) => TitleBarInfos.FromTitles(new string[] { "Alpha images" });
	}
}
