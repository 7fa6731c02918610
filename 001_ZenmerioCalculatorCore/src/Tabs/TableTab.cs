using Zenmerio.Common.Graphics.Tabs;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Tabs;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core.Tabs
{
	class TableTab : GenericCalculatorTab
	{
		public override string DisplayString => "Table";

		public override TabType TabType => TabType.Table;

		/// <summary>
		/// The tab shows the automatic table or, in Ask mode, the ask-mode table, and follows the
		/// mode when the table settings change.
		/// </summary>
		public override Common.Contexts.IScreenContext CreateRootCalculatorContext(CalculatorWindowContext mc)
		{
			var wrapper = new WindowModelWrapperScreenContext(mc);
			Common.Contexts.IScreenContext auto = null, ask = null;
			void ShowMode() => wrapper.SetCurrentContext(wrapper.GetTableSettingsViaWM().Mode == TableSettings.TableSettingsMode.Ask
				? (ask = ask ?? AskModeTableContext.New(wrapper)) : (auto = auto ?? new TableContext(wrapper)));
			ShowMode();
			WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(wrapper, NotificationKey.DidChangeTableSettings, ShowMode);
			return wrapper;
		}
	}
}
