/*
 * Runs the days-between-dates app and the triangle solver through CalculatorApp: each test opens
 * an app by package, takes its root context by title, sends presses and picks in order, then reads
 * the elapsed-time text or the solver model.
 */
using System;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.TriangleSolver;
using Zenmerio.Calculator.Core.Maths.TriangleSolver;
using Zenmerio.Common;
using Zenmerio.Tests.Contexts;
using static Zenmerio.Tests.Contexts.CalculatorApp;

namespace Zenmerio.Tests.Elements {
	/// <summary>The days app's months from 29 February and the triangle solver's √ field and side-side-angle check, through each app's own screen.</summary>
	[Collection("Android")]
	public class DaysAndTriangleTests {
		[Fact]
		public void MonthsCountFromTheTwentyNinthOfFebruaryItself() {
			using (var app = new CalculatorApp("com.zenmerio.daysbetweendates")) {
				var days = (DaysBetweenDatesContext)app.RootOf("Days between Dates");
				days.FromButtonPressed();
				days.DateSelected(new DateTime(2020, 2, 29));
				days.ToButtonPressed();
				days.DateSelected(new DateTime(2024, 2, 28));
				days.CalculationType = DateCalculation.DateCalculationType.YearsMonthsDays;
				// Three years and eleven months from 29 February 2020 reach 29 January 2024; 30
				// more days end on 28 February, January having 31.
				Assert.Equal("3 years, 11 months, and 30 days", days.GetElapsedTimeText());
				days.CalculationType = DateCalculation.DateCalculationType.MonthsDays;
				// Years folded into months: 3 × 12 + 11 = 47.
				Assert.Equal("47 months and 30 days", days.GetElapsedTimeText());
			}
		}

		[Fact]
		public void SquareRootFieldCountsAsNotEntered() {
			using (var app = new CalculatorApp("com.zenmerio.trianglesolver")) {
				var solver = (TriangleSolverContext)app.RootOf("Triangle Solver");
				Press(solver, "key_1");
				solver.ButtonPressedOnFieldWithName("b");
				Press(solver, "key_1");
				solver.ButtonPressedOnFieldWithName("c");
				// √ and 2 go into c, the field tapped last, and solve follows at once.
				Press(solver, "key_sqrt", "key_2", "key_solve");
				// √2 is no side of 2: the sides 1, 1, 2 would solve to a flat triangle.
				Assert.False(solver.SolverModel.GetDataEntryTriangle().SideOrAngleNamed("c").EnteredByUser);
				// With c not counted, only two sides are known, too few to solve.
				Assert.Null(solver.SolverModel.SolvedTriangle);
			}
		}

		[Fact]
		public void AnObtuseAngleFacingTheShorterSideHasNoTriangle() {
			using (var app = new CalculatorApp("com.zenmerio.trianglesolver")) {
				var solver = (TriangleSolverContext)app.RootOf("Triangle Solver");
				Press(solver, "key_1");
				solver.ButtonPressedOnFieldWithName("b");
				Press(solver, "key_1");
				solver.ButtonPressedOnFieldWithName("A");
				Press(solver, "key_1", "key_2", "key_0", "key_solve");
				// a = 1 facing 120° would have to be the longest side; b = 1 is as long.
				Assert.Equal(TriangleSolverState.NoSolutionsSSASideTooShortToReach, solver.SolverModel.State);
				// By the law of sines sin B = b·sin 120° / a = sin 120°, so B is 60° (leaving C =
				// 0°) or 120° (over 180° in all).
				Assert.Null(solver.SolverModel.SolvedTriangle);
			}
		}
	}
}
