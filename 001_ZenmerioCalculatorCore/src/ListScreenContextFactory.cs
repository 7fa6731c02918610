/*
 * Builds a list-pick screen for choosing the equations tab mode. The options come from the
 * window's graph settings.
 */
using Zenmerio.Common.Tabs;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.ListPick;
using Zenmerio.Calculator.Core.SettingsUI;

namespace Zenmerio.Calculator.Core
{
	static class ListScreenContextFactory
    {
		public static ListPickContext NewEquationsModeListPickContext(IGetWindowModel window)
        {
            var model = GraphSettingsListItemFactory.EquationsTabModeListPickModel(window.GetGraphSettingsViaWM());
            return new ListPickContext(model);
        }
    }
}
