using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Zenmerio.Tests.Elements {
	/// <summary>
	/// The Polynomial Solvers tab and matrices as a user drives them: the system program, in a
	/// process of its own as on a phone, gets taps on the screen's own keys, and its last printed
	/// screen is read back.
	/// </summary>
	[Collection("Android")]
	public class SolverAndMatrixTests {
		/// <summary>The texts of the last screen printed, each with the vertical centre of its bounds.</summary>
		static List<(string Text, int Y)> LastScreen(IEnumerable<string> steps) {
			var start = new ProcessStartInfo("dotnet") {
				RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
			};
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "AndroidSystem.dll"));
			start.ArgumentList.Add("com.zenmerio.freegraphingcalculator");
			start.Environment["TMPDIR"] = Directory.CreateTempSubdirectory().FullName;
			using (var system = Process.Start(start)) {
				foreach (var step in steps)
					system.StandardInput.WriteLine(step);
				system.StandardInput.WriteLine("quit");
				system.StandardInput.Close();
				var output = system.StandardOutput.ReadToEnd();
				Assert.True(system.WaitForExit(60000));
				Assert.DoesNotContain("Crash Report", output);
				// A step the screen could not take is answered with a line outside any screen.
				Assert.DoesNotContain("No text", output);
				var screen = output.Substring(output.LastIndexOf("--- screen ---"));
				return screen.Split('\n').Where(l => l.Contains(" @ "))
					.Select(l => (l.Split(" @ ")[0].Trim(), int.Parse(l.Split(" @ ")[1].Split(',')[1]))).ToList();
			}
		}

		[Fact]
		public void LoneDotCoefficientLeavesTheQuadraticUnsolved() {
			// A "." field reads as NaN, which has no decimal: the polynomial is unreadable, so
			// nothing is solved (it crashed the app).
			var screen = LastScreen(new[] { "tab Polynomial Solvers", "tap Quadratic", "tap .", "tap solve" });
			Assert.Contains(screen, t => t.Text == "Quadratic solver");
			Assert.DoesNotContain(screen, t => t.Text == "Solutions:");
		}

		[Fact]
		public void ThreeByThreeSystemShowsItsSolutionsBelowTheEquations() {
			// The size key's → grows the 2x2 system by an equation and a variable; then
			// x+y+z=6, 2y+5z=-4, 2x+5y-z=27, cell by cell.
			var steps = new List<string> { "tab Polynomial Solvers", "tap Linear system solver", "tap size", "tap →", "tap done" };
			foreach (var cell in new[] { "1", "1", "1", "6", "0", "2", "5", "(-) 4", "2", "5", "(-) 1", "2 7" })
				steps.AddRange(cell.Split(' ').Select(key => "tap " + key).Append("tap next"));
			steps.Add("tap solve");
			var screen = LastScreen(steps);
			var lastEquation = screen.Single(t => t.Text == "27").Y;
			var solutions = new[] { "x=5", "y=3", "z=-2" }.Select(s => screen.Single(t => t.Text == s).Y).ToList();
			// One below the other, under the equations.
			Assert.True(solutions[0] > lastEquation);
			Assert.True(solutions[1] > solutions[0] && solutions[2] > solutions[1]);
		}
	}
}
