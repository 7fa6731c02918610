using Android.OS;
using Xunit;
using Zenmerio.Tests.Contexts;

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
			using (var app = new SystemProgram()) {
				// The next start in this process keeps the app's statics: its first screen change comes 500 ms after this one (README).
				foreach (var step in new[] { "tap units", "wait 600", "tap Mass" })
					app.Step(step);
				app.Phone.Settle();
				Assert.Equal(0, Looper.MainLooper.RunUntilIdle());
				app.Step("tap cancel");
				Assert.Contains("units", app.Texts);
			}
		}
	}
}
