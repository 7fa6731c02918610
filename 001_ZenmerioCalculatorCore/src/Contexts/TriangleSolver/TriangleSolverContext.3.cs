/*
 * Runs the triangle solver screen. Typed text for each side or angle is kept in an expression
 * dictionary keyed by name and copied into a data-entry triangle. A copy of that triangle is
 * solved, and the result is sent to the screen element as instructions, a display triangle and an
 * area string. The context state flips between entering values and displaying a solution. Field
 * presses and expression edits decide whether to solve, clear the calculated results or clear
 * everything.
 */
using System;

using Zenmerio.Calculator.Core.Graphics.TriangleSolver;
using Zenmerio.Calculator.Core.Graphics.TriangleSolver;
using Zenmerio.Calculator.Resources;
using Zenmerio.Calculator.Core.Maths;

using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Maths.TriangleSolver;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Contexts.TriangleSolver
{
    public class TriangleSolverContext: ExpressionDictionaryContext, ISolveContext
    {
        #region General


        public TriangleSolverContext()
        {
            Initialize();
        }

		public override TitleBarInfo GetTitleBarInfo()
		{
			AppType resourceID = CalculatorEnvironment.AppType;
			return resourceID.GetTriangleSolverTitleBarInfo();
		}


        public SolverContextState SolverContextState { get; set; }


        /// <summary>
        /// Counts expressions whose token tree is not empty, so an empty dictionary gives 0.
        /// ButtonPressedOnFieldWithName compares this count with 3 to decide whether a press should
        /// solve or clear.
        /// </summary>
        int NKnowns
        {
            get
            {
                int n = 0;
                foreach (var generic in Expressions.Values)
                {
                    var tokenTree = generic.Value;
                    if (!tokenTree.IsEmpty)
                    {
                        n++;
                    }
                }

                return n;
            }
        }


        public override float GetAdTopMarginCoefficient()
        {
            return (0.06f);
        }


        #region State

        /// <summary>
        /// Only the states for which IsSolved returns true show a solution. Every other state,
        /// including the no-solution states, puts the context back into value entry.
        /// </summary>
        public void UpdateSolverState(SolverStateEnum state)
        {
            bool isSolved = state.IsSolved();
            if (isSolved)
            {
                this.SolverContextState = SolverContextState.DisplayingSolution;
            }
            else
            {
                this.SolverContextState = SolverContextState.EnteringValues;
            }
        }

        #endregion State

        #endregion General






        public TriangleForSolver DataEntryTriangle { get; private set; }






        #region Initialization

        

        /// <summary>
        /// The constructor calls this. Calling it again replaces the data-entry triangle, so any
        /// entered values on the model are dropped. The change callback routes through the
        /// overridable CurrentExpressionWasChanged, so subclasses see edits too.
        /// </summary>
        public void Initialize()
        {
            this.DataEntryTriangle = new TriangleForSolver();
            CurrentExpressionKey = "a";
            OnCurrentExpressionChange = (newState) =>
            {
                CurrentExpressionWasChanged(newState);
            };

            this.SolverContextState = SolverContextState.EnteringValues;
        }



		/// <summary>
		/// Flips which of the two possible triangles is chosen, then solves again so the element
		/// shows the other solution.
		/// </summary>
		public void ToggleSolution()
		{
			var triangle = this.DataEntryTriangle;
			bool useLarge = triangle.UseLargeTriangleIfTwoSolutions;
			triangle.UseLargeTriangleIfTwoSolutions = !useLarge;
			this.Solve();
		}


        /// <summary>
        /// Each expression key is also used as the name of a side or angle on the triangle. Blank
        /// or unparseable text resets that value; parseable text marks it as entered. For example,
        /// "3.5" becomes setEntered(3.5) and "x" becomes Reset(). double.TryParse uses the current
        /// culture's number format.
        /// </summary>
        public void UpdateDataEntryTriangle()
        {
            var expressions = Expressions;
            var triangle = this.DataEntryTriangle;
            foreach (var kvp in expressions)
            {
                var key = kvp.Key;
                var value = kvp.Value;

                var digitText = value.Value.DigitText;
                var doubleFactor = triangle.SideOrAngleNamed(key);

                if (string.IsNullOrWhiteSpace(digitText))
                {
                    doubleFactor.Reset();
                    continue;
                }

                double parsedDouble;
                bool didParse = double.TryParse(digitText, out parsedDouble);
                if (didParse)
                {
                    doubleFactor.setEntered(parsedDouble);

                }
                else
                {
                    doubleFactor.Reset();
                }
            }

        }

        #region Respond to UI

        /// <summary>
        /// Forwards the edit to the element's field for the current key. If the triangle was
        /// showing a solution, its calculated values are cleared so that old results are not shown
        /// beside the changed input.
        /// </summary>
        public void CurrentExpressionWasChanged(TextExpressionUIState state)
        {
			var fieldName = this.CurrentExpressionKey;
			var element = this.GetTriangleSolverElement();
			element.UpdateExpression(fieldName, state);

            bool isSolved = DataEntryTriangle.State.IsSolved();
            if (isSolved)
            {
                ClearCalculatedFields();
            }
        }

		/// <summary>
		/// States that are not text expression states are ignored.
		/// </summary>
		public override void CurrentExpressionWasChanged(AbstractExpressionUIState newState)
		{
			var textExpressionUIState = newState as TextExpressionUIState;
			if (textExpressionUIState != null)
			{
				CurrentExpressionWasChanged(textExpressionUIState);
			}
		}


        #endregion Respond to UI

        #endregion Initialization


        #region Solution

        /// <summary>
        /// Solves a copy so that the data-entry triangle keeps only what the user entered and can
        /// be solved again.
        /// </summary>
        public TriangleForSolver SolvedTriangle()
        {
            var triangle = this.DataEntryTriangle;
            var solvedTriangle = new TriangleForSolver(triangle);
            solvedTriangle.Solve();
            return solvedTriangle;
        }



		/// <summary>
		/// Entries are read from the text first so that the solve uses the latest input. Calculated
		/// values are cleared before solving the copy. When a solution exists, passing null
		/// deactivates every field.
		/// </summary>
		public void Solve()
		{
			this.UpdateDataEntryTriangle();
			var ourTriangle = this.DataEntryTriangle;
			ourTriangle.ClearCalculatedValues();
			TriangleForSolver solvedTriangle = this.SolvedTriangle();
			SolverStateEnum state = solvedTriangle.State;
			string instructions = Instructions(state);
			// Reading this property also solves DataEntryTriangle itself, because the getter calls
			// Solve on it.
			var triangle = this.DisplayTriangle;
			var element = this.GetTriangleSolverElement();
			// The area comes from DataEntryTriangle paired with the solved copy's state, not from
			// the solved copy.
			var areaString = AreaString(state);
			this.UpdateSolverState(state);
			element.UpdateSolution(instructions, triangle, areaString, solvedTriangle);
			bool isSolved = state.IsSolved();
			if (isSolved)
			{
				element.ActivateFieldWithName(null);
			}
		}



        #region DIsplay


		/// <summary>
		/// Picks the triangle to draw by solution count. A count of 0 or -1 draws a fixed 4, 5, 6
		/// triangle in place of a result. A count of 1 or 2 draws a cleared and re-solved copy of
		/// the entered triangle. Any other count except int.MaxValue throws.
		/// </summary>
		public TriangleForSolver DisplayTriangle
		{
			get
			{
                TriangleForSolver triangle = null;
				var ourTriangle = this.DataEntryTriangle;
				SolverStateEnum state = ourTriangle.Solve();
				int nSolutions = TriangleForSolver.NSolutionsForState(state);


                if (nSolutions == 0 || nSolutions == -1)
				{
                    triangle = new TriangleForSolver(4, 5, 6);
					triangle.Solve();
				}
				else if (nSolutions == 1)
				{
					triangle = new TriangleForSolver(ourTriangle);
					triangle.ClearCalculatedValues();
					triangle.Solve();
				}
                else if (nSolutions == int.MaxValue)
                {
                    triangle = new TriangleForSolver(ourTriangle);
                    triangle.ClearCalculatedValues();
                    // With int.MaxValue solutions, side c is set to 1 so that the copy has a
                    // definite size before it is solved.
                    triangle.SideC.setEntered(1);
                    triangle.Solve();
                }
                else if (nSolutions == 2)
				{
					triangle = new TriangleForSolver(ourTriangle);
					triangle.ClearCalculatedValues();
					triangle.Solve();
				}
				else
				{
					throw new NotImplementedException();
				}

                return triangle;
			}
		}



        /// <summary>
        /// Unattempted, NotEnoughValues and InfinitelyManySolutions share the same prompt, so a set
        /// of three angles alone is asked to add a side. Any state not listed here throws.
        /// </summary>
        public static string Instructions(SolverStateEnum state)
        {
            switch (state)
            {
                    case SolverStateEnum.Unattempted:
                case SolverStateEnum.NotEnoughValues:
                case SolverStateEnum.InfinitelyManySolutions:
                    return "Enter three values, including at least one side.  Use degrees for angles.";
                case SolverStateEnum.OneSolution:
					return "There is one solution.";
                case SolverStateEnum.TwoSolutionsPrimary:
                case SolverStateEnum.TwoSolutionsSecondary:
					return "There are two solutions.  Tap the triangle to toggle.";
                case SolverStateEnum.NoSolutionsAngleSumGreaterThan180Degrees:
					return "There are no solutions, because the angles have to add up to 180°.";
                case SolverStateEnum.NoSolutionsTriangleInequality:
					return "There are no solutions, because one side is longer than the other two combined.";
                case SolverStateEnum.NoSolutionsSSASideTooShortToReach:
                    return "There are no solutions, because the unanchored side is too short to reach the opposite edge.";
                default:
                    throw new NotImplementedException();
            }
        }

		public override ScreenContextType GetScreenContextType()
		{
			return ScreenContextType.TriangleSolver;
		}

		/// <summary>
		/// Returns an empty string when the area is not known, so the element shows no area line
		/// rather than a placeholder.
		/// </summary>
		public static string AreaString(TriangleForSolver triangle, SolverStateEnum state)
		{
			DoubleWithSource d = triangle.Area(state);
			string displayString;
			if (d.IsKnown)
			{
				double x = d.X.Value;
				displayString = ("area: " + x.DisplayString(5, 999, false, false));
			}
			else
			{
				displayString = string.Empty;
			}

			return displayString;
		}

		public string AreaString(SolverStateEnum state)
		{
			var ourTriangle = this.DataEntryTriangle;
			return AreaString(ourTriangle, state);
		}


        #endregion DIsplay

        #endregion Solution




        #region Element


		/// <summary>
		/// Builds the element with the unattempted prompt and area. DisplayTriangle is read here,
		/// which also solves DataEntryTriangle once.
		/// </summary>
		protected override IElement CreateElement()
		{
			var instructions = Instructions(SolverStateEnum.Unattempted);
			var triangle = this.DisplayTriangle;
			var area = this.AreaString(SolverStateEnum.Unattempted);
			return new TriangleSolverElement(this, instructions, triangle, area);
		}

		/// <summary>
		/// Returns null if the content element is some other type. The callers in this class use
		/// the result without a null check.
		/// </summary>
		public TriangleSolverElement GetTriangleSolverElement()
		{
			return this.GetContentElement() as TriangleSolverElement;
		}



        public override void ClearAll()
        {
            base.ClearAll();
            var element = this.GetTriangleSolverElement();
            element.ClearAllFields();
        }


        public void ActivateFieldWithName(string fieldName)
        {
            this.CurrentExpressionKey = fieldName;
            var element = this.GetTriangleSolverElement();
            element.ActivateFieldWithName(fieldName);
        }


        /// <summary>
        /// Refreshes the calculated fields from the model, blanks the area, and rebuilds the
        /// instructions from the triangle's current state.
        /// </summary>
        public void UpdateUIFromModel()
        {
            var triangle = this.DataEntryTriangle;
            var element = this.GetTriangleSolverElement();
            element.UpdateCalculatedFields(triangle);
            element.UpdateArea("");

            var state = triangle.State;
            var instructions = Instructions(state);
            element.CreateOrUpdateInstructions(instructions);
        }


        /// <summary>
        /// Drops the results but keeps the user's entries, returns to value entry, then redraws the
        /// fields so the cleared values disappear.
        /// </summary>
        public void ClearCalculatedFields()
        {
            var triangle = this.DataEntryTriangle;
            triangle.ClearCalculatedValues();
            this.SolverContextState = SolverContextState.EnteringValues;
            UpdateUIFromModel();
        }


        #endregion Element




        /// <summary>
        /// With exactly three values entered the press depends on the state. While entering values
        /// it solves and returns without activating the field. While a solution is shown, pressing
        /// a field the user entered clears only the results. Pressing a calculated field clears
        /// everything. For example, with a=3, b=4, c=5 solved, pressing angle A clears all entries
        /// and then activates A. With any other count the field is simply activated.
        /// </summary>
        public void ButtonPressedOnFieldWithName(string fieldName)
        {
            int nKnowns = this.NKnowns;
            if (nKnowns == 3)
            {
                switch (this.SolverContextState)
                {
                    case SolverContextState.DisplayingSolution:
                        bool wasKnown = DataEntryTriangle.SideOrAngleNamed(fieldName).EnteredByUser;
                        if (wasKnown)
                        {
                            ClearCalculatedFields();

                        }
                        else
                        {
                            ClearAll();
                            // ActivateFieldWithName below sets the key again to the pressed
                            // field's name.
                            this.CurrentExpressionKey = null;
                        }

                        break;
                    case SolverContextState.EnteringValues:
                        Solve();
                        return;


                }
            }

            ActivateFieldWithName(fieldName);

        }



    }

}
