using System;
using System.IO;
using System.Linq;
using AndroidSystem;
using Xunit;

namespace Zenmerio.Tests.Start {
	/// <summary>
	/// The system program's gestures as a user gives them on its standard input: typing into the field
	/// that has the soft keyboard, the keyboard's action key, and the date picker's columns.
	/// </summary>
	[Collection("Android")]
	public class SystemProgramGestureTests {
		static void WithFreeCalculator(Action<Device> run) {
			var dataRoot = Path.Combine(Path.GetTempPath(), "zenmerio-gestures-" + Guid.NewGuid().ToString("N"));
			try {
				var device = Device.Start("com.zenmerio.freegraphingcalculator", dataRoot);
				run(device);
				device.Quit();
			} finally {
				if (Directory.Exists(dataRoot))
					Directory.Delete(dataRoot, true);
			}
		}

		/// <summary>The table's start typed on the soft keyboard and ended with its action key moves the table's first row.</summary>
		[Fact]
		public void TypingTheTableStartMovesItsFirstRow() {
			WithFreeCalculator(device => {
				Assert.Equal("No keyboard on the screen: tap a field first.", device.Step("type 5"));
				foreach (var step in new[] { "tab Table", "tap Options", "tap 0", "type 5", "enter", "wait 600", "back" })
					Assert.Null(device.Step(step));
				var rows = device.Frame.Texts.SkipWhile(t => t.Text != "x").Skip(1).ToList();
				Assert.Equal("5", rows.First().Text);
			});
		}
	}
}
