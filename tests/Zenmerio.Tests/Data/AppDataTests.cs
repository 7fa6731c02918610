using System;
using System.IO;
using System.Linq;
using SQLitePCL;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Menus;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.UserData;
using Zenmerio.DataLayer.UserData;
using Zenmerio.Tests.Contexts;

namespace Zenmerio.Tests.Data {
	/// <summary>The app's data across a restart: what one start saves, a start on the same data folder reads back.</summary>
	[Collection("Android")]
	public class AppDataTests {
		/// <summary>Saves the screen to disk as it does when it disappears, and waits until its stores' files are written.</summary>
		static void SaveToDisk(CalculatorApp app, IScreenContext screen) {
			screen.HandleDisappeared();
			// A save asked for while another runs starts when that one ends.
			CalculatorApp.Settle(() => screen.SaveRequestType == SaveRequestType.None && screen.SaveTask.IsCompleted);
			foreach (var store in new[] { ((IGetWindowModel)app.Window).GetWindowModel().GetStore(), WJOperatingSystem.Current.GetStore() }.OfType<FileStore>())
				CalculatorApp.Settle(() => store.SavedValue == (File.Exists(store.FullPath()) ? File.ReadAllText(store.FullPath()) : ""));
		}

		[Fact]
		public void HistoryAndSettingsComeBackAfterARestart() {
			using (var first = new CalculatorApp()) {
				var calc = (CalculatorContext)first.RootOf("Calculator");
				CalculatorApp.Press(calc, "key_2", "key_add", "key_3", "key_equal");
				SaveToDisk(first, calc);
				var settings = first.RootOf("Settings");
				settings.OnResume(); // as its fragment does when it shows, which makes the content
				var angles = ((IGetWindowModel)first.Window).GetAngleModeViaWM().Toggle();
				CalculatorMenuItems.Angles((IGetWindowModel)first.Window).HandleSelected();
				SaveToDisk(first, settings);

				TableCache.Global = new GlobalTableCache(); // as in a new process
				using (var again = new CalculatorApp(dataRoot: first.DataRoot)) {
					var history = ((CalculatorContext)again.RootOf("Calculator")).DisplayHistory;
					CalculatorApp.Settle(() => history.Value.Count > 0);
					// The first launch's startup tip (settings at their defaults) is among the loaded entries.
					Assert.Contains("5", history.Value.Select(e => e.Answer.GetDisplayString()));
					Assert.Equal(angles, ((IGetWindowModel)again.Window).GetSettingsViaWM().AngleMode);
					// The global store's own file keeps the app-wide settings beside the window's.
					Assert.Equal(AppType.Current.GetVersionName(), TableCache.Global.GetKeyValueTable("GlobalSettings").StringForKey("AppVersion"));
				}
			}
		}

		[Fact]
		public void HistoryLeftAtQuitShowsAtTheNextStart() {
			var dataFolder = Directory.CreateTempSubdirectory().FullName;
			SystemProgram.Run(dataFolder, "tap 2\ntap +\ntap 3\ntap =\nquit\n");
			var first = SystemProgram.Run(dataFolder, "quit\n").Split('\n').Select(l => l.Split(" @ ")[0].Trim()).ToList();
			// The history's 2+3 and its answer 5, just above the keypad's func key.
			Assert.Equal(new[] { "2", "+", "3", "5" }, first.TakeWhile(l => l != "func").TakeLast(4));
			Directory.Delete(dataFolder, true);
		}

		[Fact]
		public void GlobalSettingsMadeOnceTheStoreIsReadyKeepTheSavedRecents() {
			using (new CalculatorApp()) {
				// The app's store is ready now: a new settings object loads as it is made.
				var first = new GlobalCalculatorSettings();
				first.RecentsMenus.RecentInsertsMenus["1"].Add("12345");
				first.SaveToTable();
				Assert.Contains("12345", new GlobalCalculatorSettings().RecentsMenus.RecentInsertsMenus["1"].ProgrammingStrings);
			}
		}

		[Fact]
		public void UserDatabaseUnderItsOldNameIsReadFromTheAppsFilesFolder() {
			var dataRoot = Path.Combine(Path.GetTempPath(), "zenmerio-data-" + Guid.NewGuid().ToString("N"));
			// The stand-in phone's files folder of the free calculator in that data root.
			var files = Directory.CreateDirectory(Path.Combine(dataRoot, "data", "data", "com.zenmerio.freegraphingcalculator", "files")).FullName;
			var name = "T" + Guid.NewGuid().ToString("N");
			using (var connection = new SQLiteConnection(Path.Combine(files, "foodknufflebar.db"))) {
				var old = new KeyValueTable(name);
				old.Create(connection);
				old.SetString("Equation", "x^2");
				old.Save(connection);
			}
			using (new CalculatorApp(dataRoot: dataRoot)) {
				Assert.Equal("x^2", SQLiteTables.GetKeyValueTable(name).StringForKey("Equation"));
				Assert.False(File.Exists(Path.Combine(files, "foodknufflebar.db")));
			}
		}
	}
}
