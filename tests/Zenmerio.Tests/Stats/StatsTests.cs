using System.IO;
using System.Linq;
using AndroidSystem;
using Xunit;
using Zenmerio.Tests.Contexts;
using Zenmerio.Tests.Elements;

namespace Zenmerio.Tests.Stats {
	/// <summary>Datasets, plots and the summary, reached from Equations › Mode › stats through the system program.</summary>
	[Collection("Android")]
	public class StatsTests {
		/// <summary>
		/// Dataset 1 = 2 4 4 4 5 5 7 9 in its first column, a tap on each cell (rows 80 pixels apart); the
		/// list is tapped 600 ms after its Mode key, which the app would take for a repeat.
		/// </summary>
		static readonly string[] EnterDataset1 = new[] { "tab Equations", "tap Mode", "tap stats", "wait 600", "tap Dataset 1" }
			.Concat(new[] { "2", "4", "4", "4", "5", "5", "7", "9" }.SelectMany((v, i) => new[] { "tap 242 " + (416 + 80 * i), "tap " + v }))
			.Concat(new[] { "back" }).ToArray();

		static Device StartWithDataset1(string dataRoot) {
			var device = Device.Start("com.zenmerio.freegraphingcalculator", dataRoot);
			foreach (var step in EnterDataset1)
				Assert.Null(device.Step(step));
			return device;
		}

		static string[] Texts(Device device) => device.Frame.Texts.Select(t => t.Text).ToArray();

		[Fact]
		public void DatasetIsThereAtTheNextStart() {
			var dataFolder = Directory.CreateTempSubdirectory().FullName;
			try {
				EquationsTabTests.RunSystem(dataFolder, string.Join("\n", EnterDataset1) + "\nquit\n");
				var grid = EquationsTabTests.RunSystemLines(dataFolder, "tab Equations\ntap Dataset 1\nscreen\nquit\n");
				// The first column's cells (the edited one drawn once more a few pixels aside).
				var column = grid.Where(l => l.Contains(" @ 242,")).Select(l => l.Split(" @ ")[0].Trim());
				Assert.Equal(new[] { "2", "4", "4", "4", "5", "5", "7", "9" }, column);
			} finally {
				Directory.Delete(dataFolder, true);
			}
		}

		/// <summary>
		/// A value typed in Column C brings a spare fourth column (its right border at x 1060), which
		/// stays when a cell further left is typed in next.
		/// </summary>
		[Fact]
		public void SpareColumnStaysWhenACellFurtherLeftIsTyped() {
			using (var app = new SystemProgram()) {
				SystemProgram.Steps(app.Phone, "tab Equations", "tap Mode", "tap stats", "wait 600", "tap Dataset 1",
					"tap 660 416", "tap 5", "tap 242 416", "tap 6");
				Assert.Contains(app.Phone.Frame.Ops, o => o.Kind == Android.Graphics.DrawKind.Line
					&& o.Bounds.Left == 1060 && o.Bounds.Right == 1060);
			}
		}

		/// <summary>The histogram's bar counts, left to right (the texts between its title and its axis labels).</summary>
		static string[] Bars(string[] lines) => lines.Select(l => l.Split(" @ ")).Where(p => p.Length == 2)
			.Select(p => (Text: p[0].Trim(), At: p[1].Split(',').Select(int.Parse).ToArray()))
			.Where(t => t.At[1] > 250 && t.At[1] < 1700).OrderBy(t => t.At[0]).Select(t => t.Text).ToArray();

		[Fact]
		public void DatasetTypedRightAfterTheStartOutlastsTheStartupTasks() {
			var dataFolder = Directory.CreateTempSubdirectory().FullName;
			try {
				// Still on the dataset screen when the startup tasks (the dataset store's among them) have run.
				var plot = EquationsTabTests.RunSystemLines(dataFolder, string.Join("\n", EnterDataset1.SkipLast(1))
					+ "\nwait 20000\nback\ntab Graph\nscreen\nquit\n");
				Assert.Equal(new[] { "1", "5", "1", "1" }, Bars(plot));
				Assert.Equal(new[] { "1", "5", "1", "1" }, Bars(EquationsTabTests.RunSystemLines(dataFolder, "tab Graph\nscreen\nquit\n")));
			} finally {
				Directory.Delete(dataFolder, true);
			}
		}

		[Fact]
		public void PickedPlotTypeIsDrawnAndItsSettingsShow() {
			var dataRoot = Directory.CreateTempSubdirectory().FullName;
			try {
				var device = StartWithDataset1(dataRoot);
				foreach (var step in new[] { "tab Graph", "tap options", "tap Plot Type", "tap Box and Whisker Plot" })
					Assert.Null(device.Step(step));
				// The settings rows follow the new type: the histogram's bin width row is gone.
				Assert.Contains("Box and Whisker Plot", Texts(device));
				Assert.DoesNotContain("bin width mode", Texts(device));
				Assert.Null(device.Step("back"));
				var plot = Texts(device);
				Assert.Contains("Box and Whisker Plot", plot);
				Assert.DoesNotContain(plot, t => t.StartsWith("To draw a"));
				device.Quit();
			} finally {
				Directory.Delete(dataRoot, true);
			}
		}

		/// <summary>
		/// A dataset cleared, typed into (5) and recovered takes the next key into the recovered data: its first
		/// cell reads 27, also when the dataset is opened again, not 57 (the cleared data's cell).
		/// </summary>
		[Fact]
		public void KeysTypedAfterARecoverGoIntoTheRecoveredDataset() {
			var dataFolder = Directory.CreateTempSubdirectory().FullName;
			try {
				var grid = EquationsTabTests.RunSystem(dataFolder, "tab Equations\ntap Mode\ntap stats\nwait 600\ntap Dataset 1\ntap 242 416\ntap 2\n"
					+ "tap Options\ntap Clear entire dataset\ntap 5\nwait 600\ntap Options\ntap Recover deleted dataset\ntap 7\n"
					+ "back\nwait 600\ntap Dataset 1\nscreen\nquit\n");
				Assert.Contains("27", grid);
			} finally {
				Directory.Delete(dataFolder, true);
			}
		}

		[Fact]
		public void SummaryRowShowsTheDatasetsSummary() {
			var dataRoot = Directory.CreateTempSubdirectory().FullName;
			try {
				var device = StartWithDataset1(dataRoot);
				foreach (var step in new[] { "tab Graph", "tap options", "tap Summary screen" })
					Assert.Null(device.Step(step));
				var rows = device.Frame.Texts.ToList();
				string Right(string left) {
					var l = rows.First(t => t.Text == left);
					return rows.First(t => t != l && System.Math.Abs(t.Y - l.Y) < 20).Text;
				}
				Assert.Equal(new[] { "2", "4", "4.5", "6", "9", "5", "2.13808994" },
					new[] { "Minimum", "Q1", "Median", "Q3", "Maximum", "Sample mean", "std. dev. (sample)" }.Select(Right));
				device.Quit();
			} finally {
				Directory.Delete(dataRoot, true);
			}
		}
	}
}
