using System;
using System.IO;
using System.Linq;
using AndroidSystem;
using Xunit;

namespace Zenmerio.Tests.Elements {
	/// <summary>
	/// The Polynomial Solvers tab and matrices as the system program runs them: taps on the screen's
	/// own keys, the screen read back as its drawn texts.
	/// </summary>
	[Collection("Android")]
	public class SolverAndMatrixTests {
		static void Run(Action<Device> steps) {
			var dataRoot = Path.Combine(Path.GetTempPath(), "zenmerio-solvers-" + Guid.NewGuid().ToString("N"));
			try {
				var device = Device.Start("com.zenmerio.freegraphingcalculator", dataRoot);
				steps(device);
				device.Quit();
			} finally {
				if (Directory.Exists(dataRoot))
					Directory.Delete(dataRoot, true);
			}
		}

		static void Steps(Device device, params string[] steps) {
			foreach (var step in steps)
				Assert.Null(device.Step(step));
		}

		static string[] Texts(Device device) => device.Frame.Texts.Select(t => t.Text).ToArray();

		[Fact]
		public void LoneDotCoefficientLeavesTheQuadraticUnsolved() {
			Run(device => {
				// A "." field reads as NaN, which has no decimal: the polynomial is unreadable,
				// so nothing is solved (it crashed the app).
				Steps(device, "tab Polynomial Solvers", "tap Quadratic", "tap .", "tap solve");
				Assert.DoesNotContain("Crash Report", Texts(device));
				Assert.DoesNotContain("Solutions:", Texts(device));
				Assert.Contains("Quadratic solver", Texts(device));
			});
		}

		[Fact]
		public void ThreeByThreeSystemShowsItsSolutionsBelowTheEquations() {
			Run(device => {
				// The size key's → grows the 2x2 system by an equation and a variable.
				Steps(device, "tab Polynomial Solvers", "tap Linear system solver", "tap size", "tap →", "tap done");
				// x+y+z=6, 2y+5z=-4, 2x+5y-z=27, cell by cell.
				foreach (var cell in new[] { "1", "1", "1", "6", "0", "2", "5", "(-) 4", "2", "5", "(-) 1", "2 7" }) {
					foreach (var key in cell.Split(' '))
						Steps(device, "tap " + key);
					Steps(device, "tap next");
				}
				Steps(device, "tap solve");
				var texts = device.Frame.Texts.ToList();
				var lastEquation = texts.Single(t => t.Text == "27").Bounds.Bottom;
				foreach (var solution in new[] { "x=5", "y=3", "z=-2" })
					Assert.True(texts.Single(t => t.Text == solution).Bounds.Top >= lastEquation, solution);
				// Each solution on its own line, one below the other.
				var tops = new[] { "x=5", "y=3", "z=-2" }.Select(s => texts.Single(t => t.Text == s).Bounds.Top).ToList();
				Assert.Equal(tops.OrderBy(y => y), tops);
				Assert.Equal(3, tops.Distinct().Count());
			});
		}
	}
}
