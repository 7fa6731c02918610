/*
 * Builds the Settings screen: calculator, keyboard, graph and converter rows, complex-number and
 * matrix rows when supported, then administrative rows, plus a title bar whose right button leads
 * to the reset screen. The title bar and RightButtonPressed both read the global reset state. When
 * settings are already reset, pressing the button only sets RightButtonWasPressed so the title
 * shows "no reset", and pausing or resuming clears that flag. A SettingsWereReset notification
 * makes every row drop its cached elements and the screen reload.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Navigation;
using Zenmerio.DataLayer;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Zenmerio.Calculator.Core
{
	/// <summary>
	/// Acts as its own IListItemCaching, so `this` is passed as the cache to each row factory.
	/// </summary>
	internal class CalculatorSettingsContext : AbstractCalculatorSettingsScreenContext, ISaveLoad
	{
		public CalculatorSettingsContext(IGetWindowModel model) : base(model)
		{
			// A reset (Settings reset screen) changes the values the rows show.
			Zenmerio.Common.Notifications.WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, Zenmerio.Common.Notifications.NotificationKey.SettingsWereReset, () =>
			{
				// The rows keep their elements; a reset changes the values behind them, so they are
				// built anew.
				foreach (var item in this.GetListViewModel())
				{
					item.HandleContextReload(ReloadType.ListViewRowsClearCachedElements);
				}
				this.ReloadWhenPossible();
			});
		}

		private ReversibleResetState GetGlobalResetState()
		{
			var settings = this.GetSettingsViaWM();
			// The result decides both the title button text and what the right button does.
			return settings.GetResetState(true);
		}

		/// <summary>
		/// Set only when the button is pressed while settings are already reset. OnPause and
		/// OnResume clear it, so the "no reset" label lasts only until the screen leaves or
		/// returns.
		/// </summary>
		private bool RightButtonWasPressed { get; set; }

		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			string right;

			var resetState = this.GetGlobalResetState();

			// Example: if settings are already reset and the button was not pressed, right is null
			// and no right button shows; any state other than ALREADY_RESET shows "reset".
			if (resetState == ReversibleResetState.ALREADY_RESET)
			{
				if (this.RightButtonWasPressed)
				{
					right = "no reset";
				}
				else
				{
					right = null;
				}
				
			}
			else
			{
				right = "reset";
			}

			return TitleBarInfos.WithButtons("Settings", right, null);
		}

		/// <summary>
		/// True on every screen type except tablets.
		/// </summary>
		public static bool AllowsSettingOfPortraitKeyboard => AppEnvironment.GetScreenType() != ScreenType.Tablet;

		public List<IListItem> GetMatrixRowsForModel(IListItemCaching cache)
		{
			var settings = this.GetMatrixSettingsViaWM();

			return MatrixSettingsListItems.AllMatrixRows(cache, settings);
		}
		public IEnumerable<IListItem> GetCrashReportRowsForModel(IListItemCaching cache) {
			// Read from the global settings, not the window model; when absent, the admin section
			// simply has no crash report rows.
			var settings = GlobalCalculatorSettings.G.CrashReportSettings;
			if (settings == null) return Enumerable.Empty<IListItem>();

			
			return settings.GetSettingsListItems(cache);
		}

		public IEnumerable<IListItem> GetAdminRows(IListItemCaching cache)
		{

			// Rows are yielded lazily, so the platform, developer and pro checks run only when the
			// sequence is enumerated, which happens in the final AddRange of GetRowsForModel.
			yield return cache.GetOrCreateListItem("Admin section title", this.AdministrativeTitleRow);
			foreach (var item in this.GetCrashReportRowsForModel(this))
			{
				yield return item;
			}
			
			if (WJOperatingSystem.Current.UsesGraphcalcFormat())
			{
				yield return cache.GetOrCreateListItem("About graphcalc files", () => SettingsListItems.GraphcalcFileFormatRow());
			}

			// Yeah kind of a pain-in-the-ass way to display this.
			yield return ListItems.TextWithHint("About app has been moved to Help.");

			yield return cache.GetOrCreateListItem("Contact us", () => SettingsListItems.ContactRow());
			if (GlobalCalculatorSettings.G.DeveloperOptionsEnabled)
			{
				yield return cache.GetOrCreateListItem("Developer options", () => SettingsListItems.DeveloperRow());
				yield return cache.GetOrCreateListItem("Push developer console", () => SettingsListItems.DebugConsoleRow());
			}

			var isPro = CalculatorAppEnvironment.IsProCalculator();

			// Paid version rows appear only on Android or Windows when this is not the pro
			// calculator; both items are fetched from the cache before either is yielded.
			if ((WJOperatingSystem.Current.IsDroid() || WJOperatingSystem.Current.IsMSWindows()) && !isPro)
			{
				var paidVersionTitleListItem = cache.GetOrCreateListItem("Paid version title", () => SettingsListItems.PaidVersionTitleRow());
				var paidVersionListItem = cache.GetOrCreateListItem("Paid version", () => SettingsListItems.PaidVersionRow());
				yield return paidVersionTitleListItem;
				yield return paidVersionListItem;
			}
		}

		public override void OnResume()
		{
			this.RightButtonWasPressed = false;
			base.OnResume();
		}

		public override void OnPause()
		{
			this.RightButtonWasPressed = false;
			base.OnPause();
		}

		public override IEnumerable<IListItem> GetRowsForModel()
		{
			var commonSettings = this.GetSettingsViaWM();
			// The order here is the order on screen: calculator, keyboard, graph and converter
			// rows, then complex and matrix rows, then admin rows last.
			var calculatorRows = SettingsListItems.GetCalculatorRowsForModel(this, this, commonSettings);
			var keyboardRows = SettingsListItems.GetKeyboardRowsForModel(this, commonSettings);
			var graphRows = GraphSettingsListItemFactory.GetAllGraphRowsForModel(this, commonSettings.GraphSettings);
			var converterRows = ConverterSettingsListItemFactory.GetConverterRowsForModel(this);
			var administrativeRows = this.GetAdminRows(this);

			var rows = calculatorRows
				.Concat(keyboardRows)
				.Concat(graphRows)
				.Concat(converterRows)
				.ToList();

			// Matrix rows sit under the same check as complex numbers, so a build without complex
			// number support shows neither.
			if (CalculatorAppEnvironment.SupportsComplexNumbers())
			{
				var complexNumberSettings = this.GetComplexNumberSettingsViaWM();
				var complexRows = ComplexNumberSettingsListItemFactory.GetComplexNumberRowsForModel(this, complexNumberSettings);
				rows.AddRange(complexRows);

				var matrixRows = this.GetMatrixRowsForModel(this);
				rows.AddRange(matrixRows);
			}

			rows.AddRange(administrativeRows);

			// Sometimes a list item is null, because something's platform specific etc. So let's remove all null elements before returning.
			rows.RemoveAll(item => item == null);

			return rows;
		}

		public void Invalidate()
		{
			// Only redraws the content element's frame background; the rows are not rebuilt.
			this.GetContentElement().Invalidate(InvalidationType.FrameBackgroundDraw);
		}

		public void SaveToTable()
		{
			// The window model's settings are saved first, then the global settings, which hold
			// the crash report and developer option values read above.
			this.SaveSettingsViaWM(false);

            GlobalCalculatorSettings.G.SaveToTable();
		}

		public void LoadFromDB()
		{
			// Only the window model's settings are reloaded from the table; the global settings
			// are left as they are.
			this.GetSettingsViaWM().LoadFromTable(this.GetSettingsTableViaWM(true), true);
		}

		public override ResizeHandlingType GetResizeHandling(SizeF oldSize, SizeF newSize)
		{
			return ResizeHandlingTypes.MoveStuffIfAddingOrRemovingBar(oldSize, newSize);
		}

		public override void RightButtonPressed()
		{
			var state = GetGlobalResetState();

			if (state == ReversibleResetState.ALREADY_RESET)
			{
				this.RightButtonWasPressed = true;
				this.UpdateTopBar(AppEnvironment.DefaultScreenElementMetadata,
					invalidate: true); // Will change the button text to "no reset"
			}
			else
			{
				// Not yet reset: the reset screen is created with this context and pushed on top
				// of it.
				var resetContext = new SettingsResetContext(this);
				this.Push(resetContext);
			}
		}

		private IListItem AdministrativeTitleRow()
		{
			return SettingsListItems.AdministrativeTitleRow(this);
		}
	}
}
