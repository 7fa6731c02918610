using System;
using System.IO;
using System.Linq;
using System.Threading;
using AndroidSystem;
using Servers;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Tests.Contexts;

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

		/// <summary>
		/// On a new phone with the reference store served, Reference › Get more › Download: the store's free
		/// package downloaded, back on the Reference tab; then the job.
		/// </summary>
		static void WithThePackageDownloaded(Action<SystemProgram, Device> job) {
			using (var store = new ReferenceStore(Path.Combine(AppContext.BaseDirectory, "Packages")))
				WithHosts("reference-store.example=" + store.Address, () => {
					using (var app = new SystemProgram()) {
						var device = app.Phone;
						Assert.Null(device.Step("tab Reference"));
						foreach (var row in new[] { "Get more", "Download", "Matrices and transformations", "Tap to download", "Up to date" })
							Tap(device, row);
						foreach (var step in new[] { "back", "back", "back" })
							Assert.Null(device.Step(step));
						job(app, device);
					}
				});
		}

		/// <summary>Where the cat's picture is drawn.</summary>
		static string Cat(Device device) => string.Join(" ", device.Frame.Ops.Where(o => o.Kind == Android.Graphics.DrawKind.Bitmap).Select(o => o.Bounds.ToString()));

		/// <summary>
		/// Reference › Get more › Download lists the store's free package; its About row downloads and
		/// installs it; its subject opens its pages, and its transform-the-cat row a cat that a
		/// 2x2 matrix entry moves.
		/// </summary>
		[Fact]
		public void StorePackageInstallsAndItsSubjectOpensPagesAndTheCat() {
			WithThePackageDownloaded((app, device) => {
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
				// The matrix acts about the origin, where the axes cross mid-screen (the first cat's centre).
				Assert.Equal(540, device.Frame.Ops.Single(o => o.Kind == Android.Graphics.DrawKind.Bitmap).Bounds.CenterX(), 1);
			});
		}

		/// <summary>
		/// With the cat's Determinant option on, stepping the matrix entry a22 from 1 to 1.2 and 1.4
		/// shows each determinant, though each text is wider than the one laid out before it.
		/// </summary>
		[Fact]
		public void TheCatsDeterminantShowsAsItsTextWidens() {
			WithThePackageDownloaded((app, device) => {
				foreach (var row in new[] { "Matrices and transformations", "Transform the Cat (linear)", "Options" })
					Tap(device, row);
				// The Determinant row's switch, right of its title.
				var title = device.Frame.Texts.First(t => t.Text == "Determinant");
				Assert.Null(device.Step(FormattableString.Invariant($"tap 771 {title.Bounds.CenterY()}")));
				Assert.Null(device.Step("back"));
				Assert.Contains("Determinant: 1", app.Texts);
				foreach (var shown in new[] { "Determinant: 1.2", "Determinant: 1.4" }) {
					// The + beside the bottom-right entry, a22.
					var plus = device.Frame.Texts.Last(t => t.Text == "+");
					Assert.Null(device.Step(FormattableString.Invariant($"tap {plus.Bounds.CenterX()} {plus.Bounds.CenterY()}")));
					Assert.Contains(shown, app.Texts);
				}
			});
		}

		/// <summary>
		/// The daily rates come through the app's connection and parse into the currency quantity:
		/// 1.25 US dollars per euro makes 10 euros 12.5 dollars; a line the server cannot read and
		/// a currency the app does not list change nothing.
		/// </summary>
		[Fact]
		public void DailyRatesParseThroughTheConnection() {
			var ratesFile = Path.Combine(Path.GetTempPath(), "zenmerio-rates-" + Guid.NewGuid().ToString("N"));
			File.WriteAllLines(ratesFile, new[] { "USD 1.25", "GBP", "XYZ 3" });
			try {
				using (var app = new CalculatorApp())
				using (var rates = new ExchangeRates(ratesFile))
					WithHosts("www.ecb.europa.eu=" + rates.Address, () => {
						ExchangeRateUpdate update = null;
						var done = new ManualResetEventSlim();
						InternetExchangeRateUpdates.PerformExchangeRateUpdate(u => { update = u; done.Set(); });
						Assert.True(done.Wait(10000));
						var units = update.ParsedCurrencyData.Units;
						var euro = units.Single(u => u.Abbreviation == "EUR");
						var dollar = units.Single(u => u.Abbreviation == "USD");
						Assert.Equal(12.5, 10 * euro.Conversion / dollar.Conversion, 9);
						var raw = update.CreateRawCurrencyQuantity().Units;
						Assert.Equal(raw.Single(u => u.Abbreviation == "GBP").Conversion, units.Single(u => u.Abbreviation == "GBP").Conversion);
						Assert.DoesNotContain(units, u => u.Abbreviation == "XYZ");
					});
			} finally {
				File.Delete(ratesFile);
			}
		}
	}
}
