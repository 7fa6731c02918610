using System;
using System.IO;
using System.Linq;
using Xunit;
using Zenmerio.Tests.Contexts;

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
			var screens = SystemProgram.Run(dataFolder, input);
			return screens.Substring(screens.LastIndexOf("--- screen ---")).Split('\n');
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
			using (var app = new SystemProgram()) {
				var device = app.Phone;
				foreach (var step in new[] { "tab Equations", "tap Mode", "tap guess my function game" })
					Assert.Null(device.Step(step));
				var texts = device.Frame.Texts.ToList();
				var row = texts.Single(t => t.Text.StartsWith("y1(x) ="));
				Assert.Equal("y1(x) =Mystery function", row.Text);
				// Nothing else on the row: the function's own tokens are not typeset beside the label.
				Assert.DoesNotContain(texts, t => t != row && Math.Abs(t.Y - row.Y) < 20 && t.Bounds.Left < 700);
			}
		}
	}
}
