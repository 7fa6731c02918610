using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using Zenmerio.Tests.Contexts;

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
			var output = SystemProgram.Run(Directory.CreateTempSubdirectory().FullName, string.Join("\n", steps.Append("quit")));
			Assert.DoesNotContain("Crash Report", output);
			// A step the screen could not take is answered with a line outside any screen.
			Assert.DoesNotContain("No text", output);
			var screen = output.Substring(output.LastIndexOf("--- screen ---"));
			return screen.Split('\n').Where(l => l.Contains(" @ "))
				.Select(l => (l.Split(" @ ")[0].Trim(), int.Parse(l.Split(" @ ")[1].Split(',')[1]))).ToList();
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
		public void MoreThenLessShowsTheSolverKeypadOnce() {
			// The second reload swapped the content under the title bar but added the new one to
			// the window, so the first reloaded keypad stayed under it.
			var screen = LastScreen(new[] { "tab Polynomial Solvers", "tap Linear system solver", "wait 600", "tap more", "wait 600", "tap less", "wait 600" });
			Assert.Single(screen, t => t.Text == "more");
			Assert.DoesNotContain(screen, t => t.Text == "less");
			Assert.Single(screen, t => t.Text == "solve");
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
			// Keys typed into a cell holding its first 0 make a new entry (not -04).
			Assert.Contains(screen, t => t.Text == "-4");
			var lastEquation = screen.Single(t => t.Text == "27").Y;
			var solutions = new[] { "x=5", "y=3", "z=-2" }.Select(s => screen.Single(t => t.Text == s).Y).ToList();
			// One below the other, under the equations.
			Assert.True(solutions[0] > lastEquation);
			Assert.True(solutions[1] > solutions[0] && solutions[2] > solutions[1]);
		}

		[Fact]
		public void SmallCoefficientsStillGiveTheUniqueSolution() {
			// .001x = .002, .001y = .003: the determinant is 1E-6, yet the system is as regular as
			// x = 2, y = 3 (it showed no solution).
			var steps = new List<string> { "tab Polynomial Solvers", "tap Linear system solver" };
			foreach (var cell in new[] { ". 0 0 1", "0", ". 0 0 2", "0", ". 0 0 1", ". 0 0 3" })
				steps.AddRange(cell.Split(' ').Select(key => "tap " + key).Append("tap next"));
			steps.Add("tap solve");
			var screen = LastScreen(steps);
			Assert.Contains(screen, t => t.Text == "x=2");
			Assert.Contains(screen, t => t.Text == "y=3");
		}
	
		/// <summary>
		/// Bought through the app's own purchase path, the matrix keypad's A is resized from 2x2 to
		/// 3x3 (size, ↓, →, done), its first cell typed over (1 becomes 5, not 15) and saved with
		/// OK; A+2 then shows its matrix answer in the history.
		/// </summary>
		[Fact]
		public void MatrixMadeBehindTheUpgradeShowsItsAnswerRow() {
			// The system program in this process: the stand-in's purchase is marked here.
			using (var app = new SystemProgram()) {
				var device = app.Phone;
				Assert.Null(device.Step("tap func"));
				Assert.Null(device.Step("tap Pro upgrade"));
				Billing.AppStore.MarkBought("pro_upgrade");
				// The info button right of A's row opens its editor; ↓ is the keypad's top row's
				// third key (an arrow image, no text).
				foreach (var step in new[] { "tap Purchase", "tap No thanks", "back",
					"tab Settings", "drag 540 1500 540 300", "tap Keyboard Type", "tap Matrices", "back", "tab Calculator",
					"tap list", "tap 1030 420", "tap size", "tap 936 958", "tap →", "tap done", "tap 5", "tap OK", "back",
					"tap A", "tap +", "tap 2", "tap =" }) {
					Assert.Null(device.Step(step));
					// As the system program prints the screen after each step.
					device.Settle();
				}
				// The history, above the expression being typed: A+2 and its 3x3 answer row by row.
				var history = device.Frame.Texts.Where(t => t.Y < 900).ToList();
				var rows = history.GroupBy(t => Math.Round(t.Y)).Select(g => string.Join(" ", g.OrderBy(t => t.X).Select(t => t.Text))).ToList();
				Assert.Equal(new[] { "A + 2", "7 2 2", "2 3 2", "2 2 2" }, rows.Skip(rows.IndexOf("A + 2")).Take(4));
			}
		}
	}
}
