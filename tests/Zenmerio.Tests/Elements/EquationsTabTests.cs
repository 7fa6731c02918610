using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AndroidSystem;
using Xunit;

namespace Zenmerio.Tests.Elements {
	/// <summary>The Equations tab's modes through the system program, as a user picks them.</summary>
	[Collection("Android")]
	public class EquationsTabTests {
		/// <summary>README's start command on a data folder of its own; answers the texts of the last screen printed.</summary>
		internal static string[] RunSystem(string dataFolder, string input) {
			return RunSystemLines(dataFolder, input).Select(l => l.Split(" @ ")[0].Trim()).ToArray();
		}

		/// <summary>The last screen's lines, each text with its centre.</summary>
		internal static string[] RunSystemLines(string dataFolder, string input) {
			var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "AndroidSystem.dll"));
			start.ArgumentList.Add("com.zenmerio.freegraphingcalculator");
			start.Environment["TMPDIR"] = dataFolder;
			using (var system = Process.Start(start)) {
				system.StandardInput.Write(input);
				system.StandardInput.Close();
				var screens = system.StandardOutput.ReadToEnd();
				Assert.True(system.WaitForExit(60000));
				var last = screens.Substring(screens.LastIndexOf("--- screen ---"));
				return last.Split('\n');
			}
		}

		[Fact]
		public void PickedModeShowsItsListAtOnceAndIsKeptAtTheNextStart() {
			var dataFolder = Directory.CreateTempSubdirectory().FullName;
			try {
				// The stats mode's list of datasets replaces the functions at once.
				var picked = RunSystem(dataFolder, "tab Equations\ntap Mode\ntap stats\nscreen\nquit\n");
				Assert.Contains("Dataset 1", picked);
				Assert.DoesNotContain("y1(x) =", picked);
				Assert.Contains("Dataset 1", RunSystem(dataFolder, "tab Equations\nscreen\nquit\n"));
			} finally {
				Directory.Delete(dataFolder, true);
			}
		}

		[Fact]
		public void GameShowsOnlyTheMysteryFunctionsLabel() {
			var dataRoot = Path.Combine(Path.GetTempPath(), "zenmerio-game-" + Guid.NewGuid().ToString("N"));
			try {
				var device = Device.Start("com.zenmerio.freegraphingcalculator", dataRoot);
				foreach (var step in new[] { "tab Equations", "tap Mode", "tap guess my function game" })
					Assert.Null(device.Step(step));
				var texts = device.Frame.Texts.ToList();
				var row = texts.Single(t => t.Text.StartsWith("y1(x) ="));
				Assert.Equal("y1(x) =Mystery function", row.Text);
				// Nothing else on the row: the function's own tokens are not typeset beside the label.
				Assert.DoesNotContain(texts, t => t != row && Math.Abs(t.Y - row.Y) < 20 && t.Bounds.Left < 700);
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
