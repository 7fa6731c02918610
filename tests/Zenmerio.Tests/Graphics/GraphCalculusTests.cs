using System.Globalization;
using System.Linq;
using AndroidSystem;
using Xunit;
using static Zenmerio.Tests.Contexts.SystemProgram;
using Zenmerio.Tests.Contexts;

namespace Zenmerio.Tests.Graphics
{
	/// <summary>
	/// Graph calculus (the graph menu's Calculus, pro) with y1 = x^2, from the start of the free
	/// calculator; the pro upgrade is bought through the app's purchase path.
	/// </summary>
	[Collection("Android")]
	public class GraphCalculusTests
	{
		/// <summary>The number after the label's prefix, e.g. 8 in "Δy/Δx=8".</summary>
		static double Value(Device device, string prefix) =>
			double.Parse(device.Frame.Texts.Single(t => t.Text.StartsWith(prefix)).Text.Substring(prefix.Length), CultureInfo.InvariantCulture);

		/// <summary>
		/// Unbought, the menu has no Calculus. Bought, the derivative at x = 3 shows a slope that
		/// nears 6 as pinches zoom in, and the definite integral from 0 to 3 shows its rectangles
		/// and summed area, which nears 9 as drags to the right add rectangles.
		/// </summary>
		[Fact]
		public void DerivativeAndIntegralTendToTheirLimitsBehindTheUpgrade()
		{
			using (var app = new SystemProgram())
			{
				var device = app.Phone;
				Steps(device, "tab Equations", "tap y1(x) =", "tap x", "tap ^", "tap 2", "tap save", "tab Graph", "tap Options");
				Assert.DoesNotContain(device.Frame.Texts, t => t.Text == "Calculus");
				Steps(device, "tap Cancel");

				Billing.AppStore.MarkBought("pro_upgrade");
				// The purchase screen asks the store as it shows, and delivers the bought upgrade.
				Steps(device, "tab Calculator", "tap func", "tap Pro upgrade");
				Assert.Contains(device.Frame.Texts, t => t.Text == "Thank you for purchasing");
				Steps(device, "tab Graph");
				Steps(device, "tap Options", "tap Calculus", "tap Definition of derivative", "tap 3", "tap OK");
				Assert.Contains(device.Frame.Texts, t => t.Text == "y1(3)=9");
				Assert.Equal(8, Value(device, "Δy/Δx="));
				Steps(device, "pinch 540 900 3", "pinch 540 900 3");
				Assert.InRange(Value(device, "Δy/Δx="), 6.01, 6.5);

				Steps(device, "tap Done", "tap Options", "tap Calculus", "tap Definition of definite integral",
					"tap 0");
				// The upper bound's modal replaces the lower's: a screen change the app takes only 500 ms
				// after the last (README). The zoomed x axis is labelled 2, 3, 4 below the modal's
				// keypad: its 3 is tapped where it is.
				Steps(device, "tap OK", "wait 600", "tap 629 1205", "tap OK");
				Assert.Equal(1, Value(device, "Rects: "));
				Assert.Equal(0, Value(device, "∑ area = "));
				Steps(device, "drag 300 900 1000 900", "drag 300 900 1000 900", "drag 300 900 1000 900");
				Assert.True(Value(device, "Rects: ") > 25);
				Assert.InRange(Value(device, "∑ area = "), 8.5, 8.99);
			}
		}

		/// <summary>The exponent drawn above and right of the label's name, e.g. 2 in "y1(x) = x²".</summary>
		static string Power(Device device, string name)
		{
			var label = device.Frame.Texts.First(t => t.Text == name);
			return device.Frame.Texts.First(t => t.X > label.X + 150 && t.X < 300 && t.Y < label.Y && t.Y > label.Y - 40).Text;
		}

		/// <summary>
		/// With y1 = x^2 and y2 = x^3, the calculus screens put their hint first and label y1 with
		/// x², y2 with x³, as the graph does.
		/// </summary>
		[Fact]
		public void CalculusScreensLabelEachEquationWithItsOwnPower()
		{
			using (var app = new SystemProgram())
			{
				var device = app.Phone;
				Billing.AppStore.MarkBought("pro_upgrade");
				Steps(device, "tap func", "tap Pro upgrade", "back", "wait 600", "back", "wait 600",
					"tab Equations", "tap y1(x) =", "tap x", "tap ^", "tap 2", "tap save", "wait 600",
					"tap y2(x) =", "tap x", "tap ^", "tap 3", "tap save", "wait 600", "tab Graph",
					"tap Options", "tap Calculus", "tap Definition of derivative", "tap 3", "tap OK");
				Assert.Equal(("2", "3"), (Power(device, "y1(x) ="), Power(device, "y2(x) =")));
				Steps(device, "tap Done", "tap Options", "tap Calculus", "tap Definition of definite integral",
					"tap 0", "tap OK", "wait 600", "tap 1", "tap OK");
				Assert.Equal(("2", "3"), (Power(device, "y1(x) ="), Power(device, "y2(x) =")));
			}
		}
	}
}
