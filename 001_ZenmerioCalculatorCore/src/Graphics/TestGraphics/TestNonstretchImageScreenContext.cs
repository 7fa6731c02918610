/*
 * A test screen that shows a TestNonstretchImageWrapperElement under the title "Nonstretch Image".
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics {
	public class TestNonstretchImageScreenContext : ScreenContext {
		protected override IElement CreateElement() {
			return new TestNonstretchImageWrapperElement(null);
		}

		public override TitleBarInfo GetTitleBarInfo(bool tryHard) => TitleBarInfos.FromTitles(new string[] { "Nonstretch Image" });
	}
}
