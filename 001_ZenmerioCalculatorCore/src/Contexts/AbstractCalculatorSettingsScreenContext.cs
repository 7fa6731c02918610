/*
 * Base for calculator settings list screens. The constructor copies the window model from the
 * given source, which GetWindowModel then hands on to child screens. It also subscribes to
 * CalculatorSettingsChanged, whose handler clears the cached list so the next load rebuilds rows
 * from current settings. After every model build or update, scrolling is enabled and items refresh
 * from their models.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core.Contexts
{
	internal abstract class AbstractCalculatorSettingsScreenContext : ActionListScreenContext, IWindowScreenContext, IGetWindowModel
	{
		public AbstractCalculatorSettingsScreenContext(IGetWindowModel window)
		{
			_WindowModel = window.GetWindowModel();
			_SetupNotifications();
		}

		public CalculatorWindowModel GetWindowModel()
		{
			return _WindowModel;
		}

		private CalculatorWindowModel _WindowModel { get; set; }

		private void _SetupNotifications()
		{
			WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, NotificationKey.CalculatorSettingsChanged, () =>
			{
				ClearCache();
			});
		}

		public override BarPositioningStrategy GetAdPositioningStrategy()
		{
			return BarPositioningStrategies.Bottom;
		}

		public override bool IsBookmark()
		{
			return true;
		}

		public override ReloadType GetDefaultReloadTypeOnResume()
		{
			return ReloadType.RepositionAndRedraw;
		}

		public override LinearMeasure GetMinimumRowHeight()
		{
			return ListViewModels.DefaultSettingsMinimumRowHeight;
		}

		public override void AfterCreateOrUpdateModel(IListViewModel model)
		{
			// The base handling runs first, so these scroll and content updates are applied on top
			// of it rather than overwritten.
			base.AfterCreateOrUpdateModel(model);
			model.UseScrollElement = true;
			// Each item re-reads its model here, so rows rebuilt after a settings change show the
			// new values.
			foreach (var item in model)
			{
				item.UpdateContentFromModel();
			}
		}
	}
}
