/*
 * Lists a reversible reset row for each settings group: calculator, graph, parametric, polar,
 * graph image, unit converter and, where complex numbers are supported, complex and matrix. Rows
 * that come back null are dropped, and a placeholder is shown when none remain. Settings are saved
 * through the window model when the screen pauses.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.SettingsUI;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.Contexts
{
	internal class SettingsResetContext : AbstractCalculatorSettingsScreenContext
	{
		public SettingsResetContext(IGetWindowModel model) : base(model) { }

		public IEnumerable<IListItem> GetRowsForModelIncludingNulls()
		{
			var model = this.GetSettingsViaWM();
			var graph = model.GraphSettings;
			var polar = graph.PolarGraphSettings;
			var param = graph.ParametricGraphSettings;
			var complex = model.ComplexNumberSettings;
			// Converter settings come from the global GlobalCalculatorSettings.G, not from the
			// window model's settings.
			var conv = GlobalCalculatorSettings.G.ConverterSettings;
			var matrix = model.MatrixSettings;

			var defaultKey = NotificationKey.SettingsWereReset;
			yield return SettingsListItems.ReversibleReset(model, "calculator settings", defaultKey, false, true, "");
			yield return SettingsListItems.ReversibleReset(graph, "regular graph settings", defaultKey, false, true, "includes graph type");
			yield return SettingsListItems.ReversibleReset(param, "parameteric graph settings", defaultKey, true, true, "");
			yield return SettingsListItems.ReversibleReset(polar, "polar graph settings", defaultKey, true, true, "");
			yield return SettingsListItems.ReversibleReset(graph.ScreenshotSettings, "graph image settings", defaultKey, true, true, "");
			yield return SettingsListItems.ReversibleReset(conv, "unit converter settings", defaultKey, true, true, "");
			if (CalculatorAppEnvironment.SupportsComplexNumbers())
			{
				yield return SettingsListItems.ReversibleReset(complex, "complex number settings", defaultKey, true, true, "");
				yield return SettingsListItems.ReversibleReset(matrix, "matrix settings", defaultKey, true, true, "");
			}
		}

		public override IEnumerable<IListItem> GetRowsForModel()
		{
			// The result is a deferred query, so every enumeration of the returned rows reruns the
			// generator and its ReversibleReset calls.
			var ret = GetRowsForModelIncludingNulls().Where(item => item != null);
			if (ret.IsEmptyEnumerable())
			{
				IListItem item = ListItems.TextWithHint("Nothing to reset!", "settings are in their default state");
				// Here the filtered sequence is empty, so the list shows only this one placeholder
				// row.
				ret = ret.Append(item);
			}
			return ret;
		}

		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			return TitleBarInfos.FromTitles(new List<string> { "Settings reset", "Reset" });
		}

		public override void OnPause()
		{
			// Saves before the base pause so that any reset chosen on this screen is persisted.
			this.SaveSettingsViaWM(false);
			base.OnPause();
		}
	}
}
