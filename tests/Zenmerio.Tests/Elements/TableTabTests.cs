using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using Zenmerio.Common.Maths;
using Zenmerio.Tests.Contexts;

namespace Zenmerio.Tests.Elements {
	/// <summary>The free calculator's Table tab with y1 = x^2-4, driven as README's start drives it.</summary>
	[Collection("Android")]
	public class TableTabTests {
		static readonly string[] EnterY1 = { "tab Equations", "tap y1(x) =", "tap x", "tap ^", "tap 2", "tap =)", "tap −", "tap 4", "tap save", "tab Table" };

		/// <summary>The texts of a printed screen with their centres.</summary>
		static List<(string Text, int X, int Y)> Screen(string printed) =>
			printed.Split('\n').Where(l => l.Contains(" @ ")).Select(l => {
				var at = l.LastIndexOf(" @ ");
				var xy = l.Substring(at + 3).Split(',');
				return (l.Substring(0, at).Trim(), int.Parse(xy[0]), int.Parse(xy[1]));
			}).ToList();

		/// <summary>README's start: the built system program on a data folder under tmp, commands on its input; answers the screen after each.</summary>
		static List<List<(string Text, int X, int Y)>> RunSystem(string tmp, IEnumerable<string> commands) =>
			SystemProgram.Run(tmp, string.Join("\n", commands.Append("quit"))).Split("--- screen ---").Skip(1).Select(Screen).ToList();

		/// <summary>A row's value in the right-hand column, level with the given one in the left-hand.</summary>
		static bool RowReads(List<(string Text, int X, int Y)> screen, string x, string y) =>
			screen.Any(l => l.Text == x && l.X < 540 && screen.Any(r => r.Text == y && r.X > 540 && Math.Abs(r.Y - l.Y) < 5));

		[Fact]
		public void NullWidthsShareWhatTheGivenOnesLeave() {
			Assert.Equal(new[] { 500, 500 }, IntAdditions.SplitProportionally(1000, new int?[] { null, null }));
			Assert.Equal(new[] { 3, 4, 3 }, IntAdditions.SplitProportionally(10, new int?[] { null, 4, null }));
		}

		[Fact]
		public void TableReadsRowsCopiesAndAsksForXAcrossARestart() {
			var tmp = Directory.CreateTempSubdirectory().FullName;
			try {
				var copyAndAsk = new[] { "tap Options", "tap Copy entire table", "tap Mode", "tap Ask", "back", "tap 3", "tap OK" };
				var screens = RunSystem(tmp, EnterY1.Concat(copyAndAsk));
				// x | y1 columns, each in its half of the screen.
				var table = screens[EnterY1.Length];
				Assert.True(table.Single(t => t.Text == "x").X < 540);
				Assert.True(table.Single(t => t.Text == "y1(x)=x^2-4").X > 540);
				Assert.True(RowReads(table, "3", "5"));
				// The header and 111 rows went to the clipboard.
				Assert.Contains(screens[EnterY1.Length + 2], t => t.Text == "112 rows copied!");
				// Ask mode: the typed x and its y1 on one row above the ask-mode keypad.
				Assert.True(RowReads(screens.Last(), "3", "5"));

				var again = RunSystem(tmp, new[] { "tab Table" }).Last();
				Assert.Contains(again, t => t.Text == "next");
				Assert.True(RowReads(again, "3", "5"));
			} finally {
				Directory.Delete(tmp, true);
			}
		}

		[Fact]
		public void AskModeCopyPastesIntoADatasetAsItsRows() {
			var tmp = Directory.CreateTempSubdirectory().FullName;
			try {
				var askCopyPaste = new[] { "tap Options", "tap Mode", "tap Ask", "back", "tap 3", "tap OK", "tap 1", "tap .", "tap 5", "tap OK",
					"tap Options", "tap Copy entire table", "back", "tab Equations", "tap Mode", "tap stats", "wait 600", "tap Dataset 1", "tap Options", "tap Paste entire dataset" };
				var screens = RunSystem(tmp, EnterY1.Concat(askCopyPaste));
				// The header and the two typed rows; the empty row being typed adds no line.
				Assert.Contains(screens[EnterY1.Length + 12], t => t.Text == "3 rows copied!");
				var grid = screens.Last();
				bool beside(string x, string y) => grid.Any(l => l.Text == x && grid.Any(r => r.Text == y && r.X > l.X && Math.Abs(r.Y - l.Y) < 5));
				Assert.True(beside("3", "5") && beside("1.5", "-1.75"));
			} finally {
				Directory.Delete(tmp, true);
			}
		}
	}
}
