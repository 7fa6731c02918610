/*
 * The circle page of the reload test. It builds a CircleDrawingReloadTestElement from the base
 * class's text and next-reload elements, passes the shared ReloadType property to the base, and
 * titles itself "Reload test".
 */
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics {
	public class ReloadTestCircleContext : ReloadTestContentScreenContext {
		protected override ReloadTestContentElement CreateContentElement() {
			return new CircleDrawingReloadTestElement(null, CreateTextElement(null, null), CreateNextReloadElement(null, null));
		}

		public ReloadTestCircleContext(GenericPropertyStore<Common.ReloadType> property) : base(property) {
		}

		public override Common.TitleBarInfo GetTitleBarInfo(bool tryHard) => Common.TitleBarInfos.FromTitles(new string[] { "Reload test" });
	}
}
