using System;
using System.IO;
using System.Linq;
using AndroidSystem;
using Xunit;

namespace Zenmerio.Tests.Elements {
	/// <summary>
	/// Programmable keys as a user runs them from the start: the Settings switch turns them on, a
	/// function from a list left of the cursor turns the E key into "e prg", a double tap on it and
	/// then a tap on × program ×, and a double tap on × inserts the function.
	/// </summary>
	[Collection("Android")]
	public class ProgrammableKeysTests {
		/// <summary>One command, then the screen drawn, as the system program prints it after each.</summary>
		static void Run(Device device, string step) {
			Assert.Null(device.Step(step));
			Assert.NotNull(device.Frame);
		}

		[Fact]
		public void ADoubleTapOnEProgramsTheNextOperatorKeyWithTheFunctionLeftOfTheCursor() {
			var dataRoot = Path.Combine(Path.GetTempPath(), "zenmerio-progkeys-" + Guid.NewGuid().ToString("N"));
			try {
				var device = Device.Start("com.zenmerio.freegraphingcalculator", dataRoot);
				Func<string, bool> shows = text => device.Frame.Texts.Any(t => t.Text == text);
				Assert.True(shows("e E"));
				foreach (var step in new[] { "drag 900 63 100 63", "tab Settings", "drag 540 1500 540 300" })
					Run(device, step);
				// The row's switch lies right of its title.
				var row = device.Frame.Texts.Last(t => t.Text == "Programmable Keys");
				Run(device, $"tap 726 {(row.Bounds.Top + row.Bounds.Bottom) / 2}");
				foreach (var step in new[] { "drag 100 63 900 63", "tab Calculator", "tap trig", "tap Trig", "wait 600", "tap sin(", "wait 600" })
					Run(device, step);
				Assert.True(shows("e prg"));
				foreach (var step in new[] { "tap e prg", "tap e prg", "tap ×" })
					Run(device, step);
				Assert.True(shows("× sin"));
				foreach (var step in new[] { "tap clr", "tap 2", "tap × sin", "tap × sin", "tap 0", "tap =" })
					Run(device, step);
				// 2sin(0) went into the history, answered 0.
				Assert.True(shows("sin("));
				Assert.Contains(device.Frame.Texts, t => t.Text == "0" && t.Bounds.Left > 900);
				device.Quit();
			} finally {
				// The app may still be writing its leaving save into the folder.
				try {
					if (Directory.Exists(dataRoot))
						Directory.Delete(dataRoot, true);
				} catch (IOException) {
				}
			}
		}
	}
}
