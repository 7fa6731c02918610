using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using Zenmerio.Tests.Contexts;

namespace Zenmerio.Tests.Start {
	/// <summary>
	/// The system program's gestures as a user gives them on its standard input (README's start command,
	/// each package in its own process): typing into the field that has the soft keyboard, the keyboard's
	/// action key, and the date picker's columns.
	/// </summary>
	[Collection("Android")]
	public class SystemProgramGestureTests {
		/// <summary>Runs the package with the commands; answers each screen printed, as (text, x, y) lines, and what else it wrote.</summary>
		static (List<List<(string text, float x, float y)>> screens, string output) Run(string package, params string[] commands) {
			var tmp = Directory.CreateTempSubdirectory().FullName;
			try {
				var output = SystemProgram.Run(tmp, string.Join("\n", commands.Append("quit")), package);
				var screens = new List<List<(string, float, float)>>();
				foreach (var line in output.Split('\n')) {
					if (line == "--- screen ---")
						screens.Add(new List<(string, float, float)>());
					else if (line.Contains(" @ ") && screens.Count > 0) {
						var at = line.LastIndexOf(" @ ");
						var xy = line.Substring(at + 3).Split(',');
						screens[^1].Add((line.Substring(0, at).Trim(), float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture)));
					}
				}
				return (screens, output);
			} finally {
				Directory.Delete(tmp, true);
			}
		}

		/// <summary>The table's start typed on the soft keyboard and ended with its action key moves the table's first row.</summary>
		[Fact]
		public void TypingTheTableStartMovesItsFirstRow() {
			var (screens, output) = Run("com.zenmerio.freegraphingcalculator", "type 5", "tab Table", "tap Options", "tap 0", "type 5", "enter", "wait 600", "back");
			Assert.Contains("No keyboard on the screen: tap a field first.", output);
			var rows = screens.Last().SkipWhile(t => t.text != "x").Skip(1).ToList();
			Assert.Equal("5", rows.First().text);
		}

		/// <summary>
		/// The days app's dates moved by taps on the values drawn above and below the current ones (and a drag
		/// up on the day column), starting from today: 1 January 2024 to 1 March 2024 are 60 days apart.
		/// </summary>
		[Fact]
		public void DatesPickedWithTapsGiveTheDaysBetween() {
			var today = DateTime.Today;
			var first = Run("com.zenmerio.daysbetweendates").screens[0];
			var year = first.Single(t => t.text == today.Year.ToString());
			float above = first.Single(t => t.text == (today.Year - 1).ToString()).y, below = 2 * year.y - above;
			float monthX = 1080 - year.x, dayX = 540, yearX = year.x;
			var steps = new List<string>();
			// Each column moves the date as the spinner does: a month, a day or a year on or back.
			void PickFrom(DateTime date, int month) {
				while (date.Month != month) { steps.Add($"tap {monthX} {below}"); date = date.AddMonths(1); }
				while (date.Year != 2024) { steps.Add($"tap {yearX} {(date.Year > 2024 ? above : below)}"); date = date.AddYears(date.Year > 2024 ? -1 : 1); }
				while (date.Day != 1) { steps.Add($"tap {dayX} {above}"); date = date.AddDays(-1); }
			}
			steps.Add($"drag {dayX} {year.y} {dayX} {year.y - 150}");
			PickFrom(today.AddDays(1), 1);
			steps.Add("tap " + today.ToString("MMMM d, yyyy", System.Globalization.CultureInfo.InvariantCulture));
			PickFrom(today, 3);
			var texts = Run("com.zenmerio.daysbetweendates", steps.ToArray()).screens.Last().Select(t => t.text).ToList();
			Assert.Contains("January 1, 2024", texts);
			Assert.Contains("March 1, 2024", texts);
			Assert.Contains("60 days", texts);
		}
	}
}
