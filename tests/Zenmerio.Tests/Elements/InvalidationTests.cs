using System;
using System.IO;
using Android.OS;
using AndroidSystem;
using Xunit;

namespace Zenmerio.Tests.Elements {
	/// <summary>
	/// Redraws through the element framework (006 Element.Invalidate), from the free calculator's start.
	/// </summary>
	[Collection("Android")]
	public class InvalidationTests {
		/// <summary>
		/// The unit converter covers the calculator, whose keypad loses its view: its redraws are dropped,
		/// not posted again every millisecond, so the main looper goes quiet; back on the calculator the
		/// keypad is drawn again.
		/// </summary>
		[Fact]
		public void KeypadWithoutItsViewLeavesTheLooperQuiet() {
			var dataRoot = Path.Combine(Path.GetTempPath(), "zenmerio-invalidation-" + Guid.NewGuid().ToString("N"));
			// Each start here is a new process's: the start sets the app up once per process.
			typeof(Zenmerio.Calculator.Droid.AndroidStartupTasks).GetField("_FirstCreation", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
			var device = Device.Start("com.zenmerio.freegraphingcalculator", dataRoot);
			try {
				// The next start in this process keeps the app's statics: its first screen change comes 500 ms after this one (README).
				foreach (var step in new[] { "tap units", "wait 600", "tap Mass" })
					Assert.Null(device.Step(step));
				device.Settle();
				Assert.Equal(0, Looper.MainLooper.RunUntilIdle());
				Assert.Null(device.Step("tap cancel"));
				Assert.Contains(device.Frame.Texts, t => t.Text == "units");
			} finally {
				device.Quit();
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
