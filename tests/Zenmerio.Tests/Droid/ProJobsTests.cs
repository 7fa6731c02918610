using System.Linq;
using AndroidSystem;
using Xunit;
using static Zenmerio.Tests.Contexts.SystemProgram;
using Zenmerio.Tests.Contexts;

namespace Zenmerio.Tests.Droid {
	/// <summary>
	/// Jobs of the bought pro upgrade (and the stats summary's population mean), from the start of the
	/// free calculator, bought through the app's purchase path.
	/// </summary>
	[Collection("Android")]
	public class ProJobsTests {
		/// <summary>Marks the upgrade bought; the purchase screen delivers it as it shows; back on the calculator.</summary>
		static void Buy(Device device) {
			Billing.AppStore.MarkBought("pro_upgrade");
			Steps(device, "tap func", "tap Pro upgrade", "back", "wait 600", "back", "wait 600");
		}

		static float Y(Device device, string text) => device.Frame.Texts.First(t => t.Text == text).Y;

		[Fact]
		public void ImaginaryKeyEntersComplexProducts() {
			using (var app = new SystemProgram()) {
				Buy(app.Phone);
				// A long press on the decimal key gives i.
				Steps(app.Phone, "tap (", "tap 2", "tap +", "tap 3", "longtap .i", "tap )", "tap ×",
					"tap (", "tap 1", "tap −", "longtap .i", "tap )", "tap =");
				Assert.Contains("5+i", app.Texts);
			}
		}

		[Fact]
		public void SwitchedOffEquationIsNotGraphed() {
			using (var app = new SystemProgram()) {
				var device = app.Phone;
				Buy(device);
				Steps(device, "tab Equations", "tap y1(x) =", "tap x", "tap ^", "tap 2", "tap save", "wait 600",
					"tap y2(x) =", "tap x", "tap +", "tap 1", "tap save", "wait 600", "tab Graph");
				int Curves() => device.Frame.Ops.Where(o => o.Kind == Android.Graphics.DrawKind.Line && o.Color.A == 255 && o.Color.ToArgb() != unchecked((int)0xff000000))
					.Select(o => o.Color).Distinct().Count();
				Assert.Equal(2, Curves());
				// The row's switch at its right end.
				Steps(device, "tab Equations");
				Steps(device, $"tap 1014 {Y(device, "y1(x) =")}", "tab Graph");
				Assert.Equal(1, Curves());
			}
		}

		[Fact]
		public void DerivativeKeyDifferentiatesInTheVariable() {
			using (var app = new SystemProgram()) {
				var device = app.Phone;
				Buy(device);
				Steps(device, "tab Settings", "drag 540 1500 540 300", "tap Keyboard Type", "wait 600", "tap Derivatives", "wait 600",
					"tab Calculator", "tap d/dx", "tap x", "tap ^", "tap 2", "tap =", "tap =");
				// The answer, right of the history's d/dx(x²) below the tab bar, one text a token.
				var answer = device.Frame.Texts.Where(t => t.X > 540 && t.Y > 130 && t.Y < 900).OrderBy(t => t.X).Select(t => t.Text);
				Assert.Equal("2*x", string.Concat(answer));
			}
		}

		[Fact]
		public void EnteredPopulationMeanGivesThePopulationVariance() {
			using (var app = new SystemProgram()) {
				var device = app.Phone;
				Steps(device, "tab Equations", "tap Mode", "tap stats", "wait 600", "tap Dataset 1");
				foreach (var (v, i) in new[] { "2", "4", "4", "4", "5", "5", "7", "9" }.Select((v, i) => (v, i)))
					Steps(device, "tap 242 " + (416 + 80 * i), "tap " + v);
				Steps(device, "back", "tab Graph", "tap options", "tap Summary screen", "drag 540 1500 540 500", "wait 600",
					"tap Population mean", "wait 600");
				Steps(device, $"tap 755 {Y(device, "Enter value")}", "type 6", "enter", "back",
					"drag 540 1500 540 500");
				var rows = device.Frame.Texts.ToList();
				string Right(string left) {
					var l = rows.First(t => t.Text == left);
					return rows.First(t => t != l && System.Math.Abs(t.Y - l.Y) < 20).Text;
				}
				// Mean 6: ((2-6)²+3(4-6)²+2(5-6)²+(7-6)²+(9-6)²)/8 = 5.
				Assert.Equal("5", Right("variance (population)"));
			}
		}
	}
}
