using System;
using System.Linq;
using Xunit;
using Zenmerio.Tests.Contexts;

namespace Zenmerio.Tests.Elements {
	/// <summary>
	/// Programmable keys as a user runs them from the start: the Settings switch turns them on, a
	/// function from a list left of the cursor turns the E key into "e prg", a double tap on it and
	/// then a tap on × program ×, and a double tap on × inserts the function.
	/// </summary>
	[Collection("Android")]
	public class ProgrammableKeysTests {
		[Fact]
		public void ADoubleTapOnEProgramsTheNextOperatorKeyWithTheFunctionLeftOfTheCursor() {
			using (var app = new SystemProgram()) {
				var device = app.Phone;
				Func<string, bool> shows = text => device.Frame.Texts.Any(t => t.Text == text);
				Assert.True(shows("e E"));
				foreach (var step in new[] { "drag 900 63 100 63", "tab Settings", "drag 540 1500 540 300" })
					app.Step(step);
				// The row's switch lies right of its title.
				var row = device.Frame.Texts.Last(t => t.Text == "Programmable Keys");
				app.Step($"tap 726 {(row.Bounds.Top + row.Bounds.Bottom) / 2}");
				foreach (var step in new[] { "drag 100 63 900 63", "tab Calculator", "tap trig", "tap Trig", "wait 600", "tap sin(", "wait 600" })
					app.Step(step);
				Assert.True(shows("e prg"));
				foreach (var step in new[] { "tap e prg", "tap e prg", "tap ×" })
					app.Step(step);
				Assert.True(shows("× sin"));
				foreach (var step in new[] { "tap clr", "tap 2", "tap × sin", "tap × sin", "tap 0", "tap =" })
					app.Step(step);
				// 2sin(0) went into the history, answered 0.
				Assert.True(shows("sin("));
				Assert.Contains(device.Frame.Texts, t => t.Text == "0" && t.Bounds.Left > 900);
			}
		}

		[Fact]
		public void ALongPressOnEJustAfterAnEProgramsTheKeyWithTheFunctionBeforeTheE() {
			using (var app = new SystemProgram()) {
				var device = app.Phone;
				foreach (var step in new[] { "drag 900 63 100 63", "tab Settings", "drag 540 1500 540 300" })
					app.Step(step);
				var row = device.Frame.Texts.Last(t => t.Text == "Programmable Keys");
				app.Step($"tap 726 {(row.Bounds.Top + row.Bounds.Bottom) / 2}");
				foreach (var step in new[] { "drag 100 63 900 63", "tab Calculator", "tap trig", "tap Trig", "wait 600", "tap sin(", "wait 600", "tap e prg", "longtap e prg", "tap ×" })
					app.Step(step);
				Assert.Contains("× sin", app.Texts);
			}
		}
	}
}
