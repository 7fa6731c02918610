/*
 * Holds the triangle solver's entered side and angle expressions together with a solver state, and
 * derives the solved, displayed and area results from them. Each derived triangle is rebuilt from
 * the entered text by GetDataEntryTriangle and solved again, so no solved triangle is kept. Solve
 * records the resulting state. That state then drives IsSolved, cursor visibility, the choice
 * between two solutions and the instruction text.
 */
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Calculator.Core.Maths.TriangleSolver
{
	internal class TriangleSolverModel : ExpressionDictionaryModel, IInfoString, IContextState
	{
		override public string ToString()
		{
			return InfoString();
		}

		string GetExpressionString(string key)
		{
			var expression = Expressions[key];
			var expressionValue = expression.Value;
			var result = expressionValue.ToString();
			return result;
		}

		public string InfoString()
		{
			string a = GetExpressionString("a");
			string b = GetExpressionString("b");
			string c = GetExpressionString("c");
			string activeKey = ActiveFieldModelKey;
			return (a + " " + b + " " + c + " " + activeKey);
		}

		/// <summary>
		/// This is true unless the stored state is TwoSolutionsSmall, so unattempted and failed
		/// states default to the large triangle.
		/// </summary>
		public bool UseLargeTriangleIfTwoSolutions { get { return State.UseLargeTriangleIfTwoSolutions(); } }

		override public void BecomePartialClone(ExpressionDictionaryModel other, bool createMissing)
		{
			base.BecomePartialClone(other, createMissing);

			// Only another triangle model supplies the cursor flag and the state; any other model
			// copies just the base fields.
			var otherTriangleSolverModel = other as TriangleSolverModel;
			if (otherTriangleSolverModel != null)
			{
				ShowCursorEvenIfSolved = otherTriangleSolverModel.ShowCursorEvenIfSolved;
				State = otherTriangleSolverModel.State;
			}
		}

		public bool ShowCursorEvenIfSolved { get; set; }

		public TriangleForSolver GetDataEntryTriangle()
		{
			var expressions = Expressions;
			var triangle = new TriangleForSolver();
			foreach (var kvp in expressions)
			{
				var key = kvp.Key;
				var expression = kvp.Value;
				var digitText = expression.Value.DigitText;
				var dataEntrySpace = triangle.SideOrAngleNamed(key);
				// Blank text resets the space. So does any text whose parsed value is not finite
				// and positive, which means zero or negative entries count as not entered.
				if (string.IsNullOrWhiteSpace(digitText))
				{
					dataEntrySpace.Reset();
				}
				else
				{
					var value = DoubleAdditions.TryParse(digitText);
					if (value.IsFinite() && (value > 0))
					{
						dataEntrySpace.setEntered(value);
					}
					else
					{
						dataEntrySpace.Reset();
					}
				}
			}
			return triangle;
		}

		public string AreaText
		{
			get
			{
				// SolvedTriangle is null unless the state is solved, and AreaString turns a null
				// triangle into an empty string.
				var triangle = SolvedTriangle;
				var state = State;
				var result = AreaString(triangle, state);
				return result;
			}
		}

		public override string ActiveFieldViewModelKey
		{
			get
			{
				string activeKey = null;
				// Once solved, the active key is hidden as null unless ShowCursorEvenIfSolved is
				// set.
				if (ShouldShowCursor())
				{
					activeKey = base.ActiveFieldViewModelKey;
				}
				return activeKey;
			}
		}

		public TriangleSolverState State { get; set; }

		public TriangleForSolver SolvedTriangle
		{
			get
			{
				TriangleForSolver result = null;
				var state = State;
				// The triangle is re-solved from the entered values on each read, choosing the
				// solution the stored state selects.
				if (state.IsSolved())
				{
					result = GetDataEntryTriangle();
					var useLargeTriangle = state.UseLargeTriangleIfTwoSolutions();
					result.Solve(useLargeTriangle);
				}
				return result;
			}
		}

		/// <summary>
		/// The entered expression of the field named key; null for a name the model does not hold.
		/// </summary>
		public TokenExpressionGenericPropertyStore GetStore(string key)
		{
			TokenExpressionGenericPropertyStore store;
			return Expressions.TryGetValue(key, out store) ? store : null;
		}

		public bool IsSolved()
		{
			var state = State;
			return state.IsSolved();
		}

		public bool ShouldShowCursor()
		{
			var isSolved = IsSolved();
			// Editing shows the cursor until a solve succeeds. After that, only the flag brings
			// the cursor back.
			return ((ShowCursorEvenIfSolved) || !isSolved);
		}

		public void ClearSolution()
		{
			// Unattempted counts as not solved, so clearing also brings the cursor back and
			// restores the default entry instructions.
			State = TriangleSolverState.Unattempted;
		}

		override public void ClearAll()
		{
			base.ClearAll();
			ClearSolution();
		}

		public string Instructions
		{
			get
			{
				var state = State;
				var result = state.Instructions();
				return result;
			}
		}

		public TriangleSolverModel(TriangleSolverModel other)
			: base(other)
		{
			// The base copy handles the expressions; the state and the cursor flag must be copied
			// here.
			State = other.State;
			ShowCursorEvenIfSolved = other.ShowCursorEvenIfSolved;
		}

		public TriangleSolverModel()
		{
		}

		public TriangleForSolver DisplayTriangle
		{
			get
			{
				// make triangle from entered values and solve it
				var dataEntryTriangle = GetDataEntryTriangle();
				var state = State;
				var useLargeTriangle = state.UseLargeTriangleIfTwoSolutions();
				// The state returned by Solve is turned into a count: 0 or -1 for no usable
				// solution, 1 or 2 for that many, and int.MaxValue for infinitely many.
				var nSolutions = TriangleForSolver.NSolutionsForState(dataEntryTriangle.Solve(useLargeTriangle));
				var triangleToShow = dataEntryTriangle;
				switch (nSolutions)
				{
					case 0:  // contradictory data, so show something.
					case -1:
						// Data with no solution still gets a fixed, solved 4-5-6 triangle, so that
						// something is drawn.
						triangleToShow = new TriangleForSolver(4, 5, 6);
						triangleToShow.Solve(true);
						break;
					case 1:
						break;
					case int.MaxValue:  // infinitely many solutions
						dataEntryTriangle.ClearCalculatedValues();
						// After clearing,  SideC was the last triangle space cleard; but
						// user may have entered data differently.  We want infinitely many 
						// solutions at least to display properly, so thaw side C. 
						dataEntryTriangle.SideC.setEntered(1);

						dataEntryTriangle.Solve(true);
						break;
					case 2:
						break;
					default:
						throw new BreakingException();
				}
				return triangleToShow;
			}
		}

		public void ToggleSolution()
		{
			// Re-solving with the flag inverted switches between the small and large solutions,
			// and Solve stores the new state.
			var triangleState = UseLargeTriangleIfTwoSolutions;
			Solve(!triangleState);
		}

		public void Solve(bool useLargeTriangleIfTwoSolutions)
		{
			var dataEntryTriangle = GetDataEntryTriangle();
			dataEntryTriangle.Solve(useLargeTriangleIfTwoSolutions);
			var state = dataEntryTriangle.State;
			State = state;
			// A successful solve hides the cursor again, while a failed solve leaves the flag as
			// it was.
			if (state.IsSolved())
			{
				ShowCursorEvenIfSolved = false;
			}
		}

		public static string AreaString(TriangleForSolver triangle, TriangleSolverState state)
		{
			var result = "";
			// The text is empty for a null triangle or an unknown area. Otherwise the area is
			// forced to decimal form with five places.
			if (triangle != null)
			{
				DoubleWithSource area = triangle.Area(state);
				if (area.IsKnown)
				{
					// It's not entirely clear to user whether the decimal below will
					// always be recognized as decimal for SI, so force it.
					var triangleDouble = area.X.Value;
					var displayOptions = DecimalDisplayOptionsFactory.AlwaysDecimalWithPlaces(5);
					var areaString = triangleDouble.DisplayString(displayOptions);
					result = "area: " + areaString;
				}
			}
			return result;
		}

		/// <summary>
		/// Unlike AreaText, this uses the data-entry triangle as entered, without solving it,
		/// together with the given state.
		/// </summary>
		public string AreaString(TriangleSolverState state)
		{
			var triangleForSolver = GetDataEntryTriangle();
			var result = AreaString(triangleForSolver, state);
			return result;
		}
	}
}
