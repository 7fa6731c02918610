/*
 * Main settings screen: it gathers rows from the calculator, graph, converter and feature-specific
 * factories into one list, and saves and loads by forwarding to the global calculator settings.
 * Rows come in this order: calculator, graph and converter rows, complex-number rows for the pro
 * version only, an administrative title, crash report rows, a contact row, a developer row when
 * developer options are on, and for non-pro a paid-version title and promotion. Null rows are
 * removed before the list is returned.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Common;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core
{
	public class SettingsContext
		: AbstractSettingsScreenContext, ISaveLoad
	{
		#region Init

		public SettingsContext() : base() { 
		}

		public override TitleBarInfo GetTitleBarInfo() {
			return new TitleBarInfo("Settings", null);
		}

		#endregion
		#region ConditionalRows

		/// <summary>
		/// True for every screen type except Phone, so phones get no portrait keyboard setting.
		/// </summary>
		public static bool AllowsSettingOfPortraitKeyboard {
			get {
				var screenType = CalculatorEnvironment.GetScreenType();
				return screenType != ScreenType.Phone;
			}
		}
		#endregion
		#region Matrix and Complex Numbers

		public List<IListItem> GetMatrixRowsForModel() {
			var matrixSettings = Settings.MS;
			var rows = MatrixSettingsListItemFactory.AllMatrixRows(this, matrixSettings);
			return rows;
		}
		
		#endregion
		#region View Model Setup

		public IListItem GetDeveloperRowForModel(IScreenContext fromContext) {
			var row = SettingsListItemFactory.DeveloperRow();
			return row;
		}

		/// <summary>
		/// With no crash report settings this returns an empty sequence instead of null, so
		/// GetRowsForModel can append it without a check.
		/// </summary>
		public IEnumerable<IListItem> GetCrashReportRowsForModel() {
			var crinfo = Settings.S.CrashReportSettings;
			if (crinfo == null) {
				return Enumerable.Empty<IListItem>();
			}else {
				var items = crinfo.GetSettingsListItems();
				return items;
			}
		}

		public override IEnumerable<IListItem> GetRowsForModel() {
			var calc = SettingsListItemFactory.GetCalculatorRowsForModel(this);
			var graph = GraphSettingsListItemFactory.GetAllGraphRowsForModel(this, Settings.GS);
			var conv = ConverterSettingsListItemFactory.GetConverterRowsForModel(this);
			var crash = GetCrashReportRowsForModel();
			// ToList copies the first three groups into one list so the later Add and AddRange
			// calls can extend it.
			var rows = calc.Concat(graph).Concat(conv).ToList();

			// The pro flag is read once and used twice: it adds complex-number rows and leaves out
			// the paid-version rows.
			var isPro = Settings.S.IsProVersion;
			if (isPro) {
				var complex = Settings.ZS;
				var cr = ComplexNumberSettingsListItemFactory.GetComplexNumberRowsForModel(this, complex);
				rows.AddRange(cr);
			}

			rows.Add(SettingsListItemFactory.AdministrativeTitleRow(this));
			rows.AddRange(crash);
			rows.Add(SettingsListItemFactory.AndroidContactRow());

			var devOpts = Settings.S.DeveloperOptionsEnabled;
			if (devOpts) {
				var devr = GetDeveloperRowForModel(this);
				rows.Add(devr);
			}
			if (!isPro) {
				var title = SettingsListItemFactory.PaidVersionTitleRow();
				var promote = SettingsListItemFactory.PaidVersionRow();
				rows.Add(title);
				rows.Add(promote);
			}
			// Any factory that returned null leaves no gap, because those entries are removed
			// here.
			rows.RemoveAll(item => item == null);
			return rows;
		}
		/// <summary>
		/// Invalidates the content element only; the rows themselves are not rebuilt here.
		/// </summary>
		public void Invalidate() {
			var el = GetContentElement();
			el.Invalidate();
		}
		#endregion
		#region Saves and Un-Loads
		
		/// <summary>
		/// Both save and load work on the global settings object, not on state stored in this
		/// context.
		/// </summary>
		public void SaveToTable() {
			GlobalCalculatorSettings.G.SaveToTable();
		}

		public void LoadFromDB()
		{
			GlobalCalculatorSettings.G.LoadFromDB();
		}

		#endregion
	}
}
