/*
 * Notation settings screen: three rows built from the given Settings choose scientific or
 * engineering notation and set the big- and small-number changeover points. The base class
 * provides the window model and clears cached rows when calculator settings change.
 */
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Contexts
{
	internal class ScientificNotationSettingsContext : AbstractCalculatorSettingsScreenContext
	{
		public Settings MySettings { get; set; }
		public ScientificNotationSettingsContext(IWindowScreenContext parent, Settings settings)
			: base(parent)
		{
			MySettings = settings;
		}

		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			return TitleBarInfos.FromTitles(new List<string>() { "Scientific or Engineering Notation", "Notation" });
		}

		public override IEnumerable<IListItem> GetRowsForModel()
		{
			// All three rows share the Settings object passed to the constructor, not a fresh
			// copy.
			var s = MySettings;
			yield return SettingsListItems.ScientificOrEngineeringNotationRow(s);
			yield return SettingsListItems.BigNumberChangeoverRow(s);
			yield return SettingsListItems.SmallNumberChangeoverRow(s);
		}
	}
}
