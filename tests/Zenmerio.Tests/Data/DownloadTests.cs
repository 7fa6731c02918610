using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using AndroidSystem;
using Servers;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Droid;
using Zenmerio.Calculator.ReferenceResources;

namespace Zenmerio.Tests.Data {
	/// <summary>
	/// Reference packages and exchange rates downloaded through the app's own connections, from the
	/// replacement servers (stubs/Servers) started here on the loopback address, with ANDROID_HOSTS
	/// pointing the code's host names at them.
	/// </summary>
	[Collection("Android")]
	public class DownloadTests {
		static void WithHosts(string hosts, Action run) {
			var before = Environment.GetEnvironmentVariable("ANDROID_HOSTS");
			Environment.SetEnvironmentVariable("ANDROID_HOSTS", hosts);
			try {
				run();
			} finally {
				Environment.SetEnvironmentVariable("ANDROID_HOSTS", before);
			}
		}

		static bool Shows(Device device, string text) => device.Frame.Texts.Any(t => t.Text == text);

		/// <summary>Settles the app until the text shows (at most 10 s): the server answers on other threads.</summary>
		static void Tap(Device device, string text) {
			for (int i = 0; i < 100 && !Shows(device, text); i++)
				Thread.Sleep(100);
			Assert.Null(device.Step("tap " + text));
		}

		/// <summary>Where the cat's picture is drawn.</summary>
		static string Cat(Device device) => string.Join(" ", device.Frame.Ops.Where(o => o.Kind == Android.Graphics.DrawKind.Bitmap).Select(o => o.Bounds.ToString()));

		/// <summary>The start sets the app up once per process (AndroidStartupTasks); each start here is a new process's.</summary>
		static void NewProcess() {
			typeof(AndroidStartupTasks).GetField("_FirstCreation", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
			// Nor has it read the packages installed in another's data.
			foreach (var list in new[] { nameof(ReferenceModel.KnownMetas), nameof(ReferenceModel.DeletedMetas) })
				typeof(ReferenceModel).GetProperty(list).SetValue(null, new System.Collections.Generic.List<Zenmerio.Model.ReferenceEditor.ReferenceMetaModel>());
		}

		/// <summary>
		/// Reference › Get more › Download lists the store's free package; its About row downloads and
		/// installs it; its subject opens its pages, and its transform-the-cat row a cat that a
		/// 2x2 matrix entry moves.
		/// </summary>
		[Fact]
		public void StorePackageInstallsAndItsSubjectOpensPagesAndTheCat() {
			var dataRoot = Path.Combine(Path.GetTempPath(), "zenmerio-download-" + Guid.NewGuid().ToString("N"));
			using (var store = new ReferenceStore(Path.Combine(AppContext.BaseDirectory, "Packages")))
				WithHosts("reference-store.example=" + store.Address, () => {
					NewProcess();
					try {
						var device = Device.Start("com.zenmerio.freegraphingcalculator", dataRoot);
						Assert.Null(device.Step("tab Reference"));
						foreach (var row in new[] { "Get more", "Download", "Matrices and transformations", "Tap to download" })
							Tap(device, row);
						Tap(device, "Up to date");
						foreach (var step in new[] { "back", "back", "back" })
							Assert.Null(device.Step(step));

						Tap(device, "Matrices and transformations");
						Tap(device, "Matrix times a vector");
						Tap(device, "y, c x + d y).");
						foreach (var step in new[] { "back", "back" })
							Assert.Null(device.Step(step));

						Tap(device, "Matrices and transformations");
						Tap(device, "Transform the Cat (linear)");
						Tap(device, "Transform the Cat (Linear)");
						var before = Cat(device);
						Assert.NotEqual("", before);
						// The + above the matrix's top-left entry.
						var plus = device.Frame.Texts.First(t => t.Text == "+");
						Assert.Null(device.Step(FormattableString.Invariant($"tap {plus.Bounds.CenterX()} {plus.Bounds.CenterY()}")));
						Assert.NotEqual(before, Cat(device));
						device.Quit();
					} finally {
						NewProcess();
						if (Directory.Exists(dataRoot))
							Directory.Delete(dataRoot, true);
					}
				});
		}

		/// <summary>
		/// Behind the upgrade, the unit converter fetches the daily rates through the app's
		/// connection and parses them into its Currency quantity: 1.25 US dollars per euro makes
		/// 10 euros 12.5 dollars; a line the server cannot read and a currency the app does not
		/// list change nothing.
		/// </summary>
		[Fact]
		public void ConverterTakesTheServedRatesBehindTheUpgrade() {
			var dataRoot = Path.Combine(Path.GetTempPath(), "zenmerio-rates-" + Guid.NewGuid().ToString("N"));
			var ratesFile = dataRoot + ".txt";
			File.WriteAllLines(ratesFile, new[] { "USD 1.25", "GBP", "XYZ 3" });
			Billing.AppStore.MarkBought("pro_upgrade");
			NewProcess();
			try {
				using (var rates = new ExchangeRates(ratesFile))
					WithHosts("www.ecb.europa.eu=" + rates.Address, () => {
						var device = Device.Start("com.zenmerio.freegraphingcalculator", dataRoot);
						Assert.Null(device.Step("tap units"));
						var converter = ((CalculatorFamilyAppType)Zenmerio.Common.AppType.Current).MainCalculatorContext.UnitConverterContext.UnitConverterModel;
						var raw = new ExchangeRateUpdate().CreateRawCurrencyQuantity().Units;
						var rawDollar = raw.Single(u => u.Abbreviation == "USD").Conversion;
						// The stored (here: none) rates come first, the served ones when they arrive.
						for (int i = 0; i < 100 && (converter.CurrencyQuantity?.Units.Single(u => u.Abbreviation == "USD").Conversion ?? rawDollar) == rawDollar; i++) {
							Thread.Sleep(100);
							device.Settle();
						}
						var units = converter.CurrencyQuantity.Units;
						var euro = units.Single(u => u.Abbreviation == "EUR");
						var dollar = units.Single(u => u.Abbreviation == "USD");
						Assert.Equal(12.5, 10 * euro.Conversion / dollar.Conversion, 9);
						Assert.Equal(raw.Single(u => u.Abbreviation == "GBP").Conversion, units.Single(u => u.Abbreviation == "GBP").Conversion);
						Assert.DoesNotContain(units, u => u.Abbreviation == "XYZ");
						device.Quit();
					});
			} finally {
				Billing.AppStore.Reset();
				if (Zenmerio.Common.AppType.Current is CalculatorAppType app)
					app.IsProVersionFuzzy = Zenmerio.Common.FuzzyBool.Maybe;
				NewProcess();
				File.Delete(ratesFile);
				if (Directory.Exists(dataRoot))
					Directory.Delete(dataRoot, true);
			}
		}
	}
}
