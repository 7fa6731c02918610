/*
 * Each test starts its own CalculatorApp, reaches a screen through its tab or builds it directly,
 * sends keys through Press and reads the result from the screen's model or element; disposing the
 * app deletes its data folder.
 */
using System;
using System.Linq;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.TriangleSolver;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Maths.TriangleSolver;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using static Zenmerio.Tests.Contexts.CalculatorApp;

namespace Zenmerio.Tests.Contexts {
	/// <summary>The rules the screens' jobs rest on: Ans, clearing, the solvers' special inputs, date order.</summary>
	[Collection("Android")]
	public class ScreenRuleTests {
		[Fact]
		public void EachCalculatorTabOpensItsRootScreen() {
			using (var app = new CalculatorApp()) {
				var window = (ITabbedWindowContext)app.Window;
				var opened = new System.Collections.Generic.List<string>();
				foreach (var tab in window.GetTabContext().Tabs) {
					var root = tab.GetRootContext(window);
					// Choosing a tab resumes its root; a tab loaded in the background builds its screen then.
					root.OnResume();
					app.Show(root.GetCurrentScreenContext());
					// The expected names follow tab order, so adding, removing or reordering a tab
					// changes this list.
					opened.Add(root.GetCurrentScreenContext().GetType().Name);
				}
				Assert.Equal(new[] { "CalculatorContext", "EquationListContext", "GraphScreenContext", "ReferenceContext", "TableContext",
					"TriangleSolverContext", "PolynomialSolverListContext", "CalculatorSettingsContext" }, opened);
			}
		}

		[Fact]
		public void AnOperatorAfterEqualsWorksOnTheLastAnswer() {
			using (var app = new CalculatorApp()) {
				var calc = (CalculatorContext)app.RootOf("Calculator");
				// The multiply after the first equals starts from its answer: 2 + 3 = 5, then 5 ×
				// 4 = 20.
				Press(calc, "key_2", "key_add", "key_3", "key_equal", "key_multiply", "key_4", "key_equal");
				// The first launch's tip (settings at their defaults) comes before the answers.
				Assert.Equal(new[] { "5", "20" }, calc.DisplayHistory.Value.Select(e => e.Answer.GetDisplayString()).TakeLast(2));
			}
		}

		[Fact]
		public void ClearEmptiesTheLineAndThreeClearsEmptyTheHistory() {
			using (var app = new CalculatorApp()) {
				var calc = (CalculatorContext)app.RootOf("Calculator");
				// A first launch at default settings starts the history with a tip.
				var before = calc.DisplayHistory.Value.Count;
				// 7 then equals adds one history entry; 8 then clear empties only the current
				// line.
				Press(calc, "key_7", "key_equal", "key_8", "key_clr");
				Assert.True(calc.GetCurrentExpression().Value.IsEmpty);
				Assert.Equal(before + 1, calc.DisplayHistory.Value.Count);
				// With the line already empty, the second and third clears leave the history
				// empty, the startup tip included.
				Press(calc, "key_clr", "key_clr");
				Assert.Empty(calc.DisplayHistory.Value);
			}
		}

		[Fact]
		public void ALoneMinusIsCoefficientMinusOne() {
			using (var app = new CalculatorApp()) {
				var solver = app.Show(PolynomialSolverContext.New((IGetWindowModel)app.Window, 2));
				// -x² + 4
				Press(solver, "key_subtract");
				// A lone minus in the x² field counts as −1, so −x² + 4 = 0 gives x = −2 and x =
				// 2.
				solver.MonomialWasTapped(0);
				Press(solver, "key_4", "key_solve");
				var element = (PolynomialSolverElement)solver.GetContentElement();
				var lines = element.PolynomialElement.ContentElement.SolutionElement.RootElements.Select(e => e.Text);
				Assert.Equal(new[] { "Solutions:", "x=-2", "x=2" }, lines);
			}
		}

		[Fact]
		public void SidesBreakingTheTriangleInequalityHaveNoSolution() {
			using (var app = new CalculatorApp("com.zenmerio.trianglesolver")) {
				var solver = (TriangleSolverContext)app.RootOf("Triangle Solver");
				Press(solver, "key_1");
				solver.ButtonPressedOnFieldWithName("b");
				Press(solver, "key_2");
				solver.ButtonPressedOnFieldWithName("c");
				Press(solver, "key_5", "key_solve");
				// Since 1 + 2 < 5, there is no triangle: the state records the reason, and
				// IsSolved stays false.
				Assert.Equal(TriangleSolverState.NoSolutionsTriangleInequality, solver.SolverModel.State);
				Assert.False(solver.SolverModel.IsSolved());
			}
		}

		[Fact]
		public void AToDateBeforeTheFromDateSwapsThem() {
			using (var app = new CalculatorApp("com.zenmerio.daysbetweendates")) {
				var days = (DaysBetweenDatesContext)app.RootOf("Days between Dates");
				days.ToButtonPressed();
				// A To date earlier than the current From date is taken as the From date, and the
				// To field stops being active.
				days.DateSelected(new DateTime(2000, 1, 1));
				Assert.Equal(new DateTime(2000, 1, 1), days.FromDate);
				Assert.False(days.ToDateActive);
				// The enum value doubles as the bar button's index and switches the text to weeks
				// and days: 1 Jan to 18 Jan 2000 is 17 days, or 2 weeks and 3 days.
				days.BarButtonPressedAtIndex((int)DateCalculation.DateCalculationType.WeeksDays);
				days.ToButtonPressed();
				days.DateSelected(new DateTime(2000, 1, 18));
				Assert.Equal("2 weeks and 3 days", days.GetElapsedTimeText());
			}
		}
	}
}
