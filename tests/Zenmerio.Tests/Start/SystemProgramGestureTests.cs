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

		/// <summary>
		/// Days between dates (Constants list): a tap on the year drawn above today's moves the first date a year
		/// back, a drag up on the day column a day on; the answer follows the picked date.
		/// </summary>
		[Fact]
		public void PickingADateWithTapAndDragChangesTheDaysBetween() {
			WithFreeCalculator(device => {
				foreach (var step in new[] { "tap cnst", "tap Days between dates" })
					Assert.Null(device.Step(step));
				var today = DateTime.Today;
				Assert.Contains(device.Frame.Texts, t => t.Text == "0 days");
				var year = device.Frame.Texts.Single(t => t.Text == today.Year.ToString());
				var y = (year.Bounds.Top + year.Bounds.Bottom) / 2;
				Assert.Null(device.Step("tap " + (today.Year - 1)));
				Assert.Null(device.Step($"drag 540 {y} 540 {y - 150}"));
				var days = (today - today.AddYears(-1).AddDays(1)).Days;
				Assert.Contains(device.Frame.Texts, t => t.Text == days + " days");
			});
		}
	}
}
