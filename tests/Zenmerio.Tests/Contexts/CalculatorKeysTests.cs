using System;
using System.Linq;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.TriangleSolver;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using static Zenmerio.Tests.Contexts.CalculatorApp;

namespace Zenmerio.Tests.Contexts {
	/// <summary>The jobs: each screen comes from its tab of the started app, keys go through its bindings.</summary>
	[Collection("Android")]
	public class CalculatorKeysTests {
		[Fact]
		public void KeysTwoPlusThreeTimesFourEqualsLeaveFourteen() {
			using (var app = new CalculatorApp()) {
				var calc = (CalculatorContext)app.RootOf("Calculator");
				Press(calc, "key_2", "key_add", "key_3", "key_multiply", "key_4", "key_equal");
				Assert.Equal("14", calc.DisplayHistory.Value.Last().Answer.GetDisplayString());
			}
		}

		[Fact]
		public void QuadraticCoefficientsGiveItsTwoRoots() {
			using (var app = new CalculatorApp()) {
				var solver = app.Show(PolynomialSolverContext.New((IGetWindowModel)app.Window, 2));
				var element = (PolynomialSolverElement)solver.GetContentElement();
				// x² - 3x + 2: one field per coefficient, tapped as the screen's monomials are.
				Press(solver, "key_1");
				solver.MonomialWasTapped(1);
				Press(solver, "key_subtract", "key_3");
				solver.MonomialWasTapped(0);
				Press(solver, "key_2", "key_solve");
				var lines = element.PolynomialElement.ContentElement.SolutionElement.RootElements.Select(e => e.Text).ToList();
				Assert.Equal(new[] { "Solutions:", "x=1", "x=2" }, lines);
			}
		}

		[Fact]
		public void ThreeSidesGiveTheTriangleAngles() {
			using (var app = new CalculatorApp("com.zenmerio.trianglesolver")) {
				var solver = (TriangleSolverContext)app.RootOf("Triangle Solver");
				Press(solver, "key_3");
				solver.ButtonPressedOnFieldWithName("b");
				Press(solver, "key_4");
				solver.ButtonPressedOnFieldWithName("c");
				Press(solver, "key_5", "key_solve");
				var solved = solver.SolverModel.SolvedTriangle;
				Assert.NotNull(solved);
				Assert.Equal(Math.Asin(0.6) * 180 / Math.PI, solved.AngleA.X.Value, 9);
				Assert.Equal(90, solved.AngleC.X.Value, 9);
			}
		}

		[Fact]
		public void TwoDatesGiveTheDaysBetween() {
			using (var app = new CalculatorApp("com.zenmerio.daysbetweendates")) {
				var days = (DaysBetweenDatesContext)app.RootOf("Days between Dates");
				days.FromButtonPressed();
				days.DateSelected(new DateTime(2024, 2, 27));
				days.ToButtonPressed();
				days.DateSelected(new DateTime(2024, 3, 2));
				Assert.Equal("4 days", days.GetElapsedTimeText());
			}
		}
	}
}
