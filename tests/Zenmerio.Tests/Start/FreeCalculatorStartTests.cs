using System;
using System.IO;
using System.Linq;
using AndroidSystem;
using Xunit;
using Zenmerio.Tests.Contexts;

namespace Zenmerio.Tests.Start {
	/// <summary>
	/// The start as README gives it: the program that plays the system starts the free calculator's
	/// package, and the first screen is the calculator tab with its keypad.
	/// </summary>
	[Collection("Android")]
	public class FreeCalculatorStartTests {
		[Fact]
		public void FreeCalculatorStartsToItsKeypadAndAdds() {
			var dataRoot = Path.Combine(Path.GetTempPath(), "zenmerio-start-" + Guid.NewGuid().ToString("N"));
			try {
				var device = Device.Start("com.zenmerio.freegraphingcalculator", dataRoot);
				var texts = device.Frame.Texts.Select(t => t.Text).ToList();
				Assert.Contains("Calculator", texts);
				foreach (var key in new[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "+", "=" })
					Assert.Contains(key, texts);

				var fivesBefore = texts.Count(t => t == "5");
				foreach (var step in new[] { "tap 2", "tap +", "tap 3", "tap =" })
					Assert.Null(device.Step(step));
				// The result 5 shows beside the keypad's own 5 key.
				Assert.True(device.Frame.Texts.Count(t => t.Text == "5") > fivesBefore);

				// With no equations entered, the graph screen says so.
				Assert.Null(device.Step("tab Graph"));
				Assert.Contains(device.Frame.Texts, t => t.Text.StartsWith("No equations to graph!"));

				// y1 = x^2 typed on the equation keypad and saved with its save key is graphed.
				foreach (var step in new[] { "tab Equations", "tap y1(x) =", "tap x", "tap ^", "tap 2", "tap save" })
					Assert.Null(device.Step(step));
				// Saving ends the editing and goes back to the list.
				Assert.DoesNotContain(device.Frame.Texts, t => t.Text == "Clear+Save");
				Assert.Null(device.Step("tab Graph"));
				Assert.DoesNotContain(device.Frame.Texts, t => t.Text.StartsWith("No equations to graph!"));
				Assert.Contains(device.Frame.Texts, t => t.Text == "y1(x) =");
				device.Quit();
			} finally {
				if (Directory.Exists(dataRoot))
					Directory.Delete(dataRoot, true);
			}
		}

		/// <summary>
		/// Each package runs in its own process, as on Android (the start sets process-wide
		/// statics once): README's start command, the built system program, starts it.
		/// </summary>
		[Theory]
		[InlineData("com.zenmerio.trianglesolver", "Triangle Solver", "solve")]
		[InlineData("com.zenmerio.daysbetweendates", "Days between Dates", "weeks+days")]
		public void PackageStartsToItsFirstScreen(string package, string title, string control) {
			// A data folder of its own (the system's default data root is under TMPDIR).
			var screen = SystemProgram.Run(Directory.CreateTempSubdirectory().FullName, "quit\n", package);
			Assert.DoesNotContain("Crash Report", screen);
			var lines = screen.Split('\n').Select(l => l.Split(" @ ")[0].Trim()).ToList();
			Assert.Contains(title, lines);
			Assert.Contains(control, lines);
		}
	}
}
