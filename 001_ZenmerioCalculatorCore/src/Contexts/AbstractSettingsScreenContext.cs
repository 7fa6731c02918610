/*
 * Base for list-based settings screens: it reports the Settings screen type, allows an ad, counts
 * as a bookmark and keeps cached row elements when the screen resumes. After the base class
 * creates or updates a list section model, it also turns on that model's scroll element.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
	public abstract class AbstractSettingsScreenContext
		: AbstractListScreenContext
	{
		public AbstractSettingsScreenContext() : base() { }

		public override ScreenContextType GetScreenContextType() {
			return ScreenContextType.Settings;
		}

		public override bool CanHaveAd() {
			return true;
		}

		public override bool IsBookmark() {
			return true;
		}

		public override ReloadType GetReloadTypeOnResume() {
			return ReloadType.ListViewRowsKeepCachedElements;
		}

		public override void AfterCreateOrUpdateModel(Zenmerio.Common.Graphics.ListView.ListViewSectionModel model) {
			// The base work runs first and the scroll flag is set afterwards, on the same model.
			base.AfterCreateOrUpdateModel(model);
			model.UseScrollElement = true;
		}

	}
}
