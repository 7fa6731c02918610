/*
 * Drives a triangle-solving screen that stacks instruction text, a tappable triangle drawing, a
 * grid of six entry fields with an area readout, and an optional keyboard in one column. The
 * constructor builds the fields, then pushes the model through UpdateState, which refreshes the
 * instructions, triangle, area and field contents. Field and triangle presses go to the triangle
 * solver context, which calls back into ActivateFieldWithName or the update methods. Layout picks
 * vertical proportions by display mode. Measuring drops the leading top-margin share, while
 * arranging puts a blank layout in front so the same list lines up with the children.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.Core.Maths.TriangleSolver;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Calculator.Core.Expressions;

namespace Zenmerio.Calculator.Core.Graphics.TriangleSolver
{
    partial class TriangleSolverElement : ElementWithOrientationDependentKeyboard, ITriangleSolverElement
	{
        /// <summary>
        /// Null when the action context does not implement ITriangleSolverContext;
        /// TriangleOverlayPressed guards for that with ?. but ButtonPressedOnFieldWithName does
        /// not.
        /// </summary>
        public ITriangleSolverContext TriangleSolverContext => GetActionContext() as ITriangleSolverContext;
        
        /// <summary>
        /// A new list is built on every read; the uppercase names are the vertices (angles) and the
        /// lowercase ones the edges, and each is a key for FieldNamed.
        /// </summary>
        public List<string> VertexAndEdgeNames => new List<string>() { "A", "B", "C", "a", "b", "c" };
		
        public TriangleSolverElement(IElement parent, ITriangleSolverContext context, TriangleSolverModel model) : base(parent, context)
		{
			// Fields must exist before UpdateState runs inside CreateChildren, because
			// UpdateAllFields writes into them by name.
			CreateChildren(model);
			
			SetBackgroundColor(Color.Black);
		}
		
        public void CreateOrUpdateInstructions(string text)
		{
			var instructions = Instructions;
			// The first call creates and styles the text element; later calls only change its text
			// and re-lay it out.
			if (instructions == null)
			{
                instructions = new TextElement(this, text, CalculatorFonts.TriangleSolverInstructionsFont());
                instructions.ShrinkTextToFit = true;
				Instructions = instructions;
				instructions.TextColor = Color.White;
				instructions.SetBackgroundColor(Color.Black);
                instructions.SingleLineShrinkRatio = 0.9F;
			}
			else
			{
				instructions.Text = text;
				// Clearing the layout and remeasuring at the current arranged size lets
				// shrink-to-fit recompute for the new text; this also goes through the override
				// that resets the instruction padding.
				instructions.ClearLayout(true);

				var size = Arranged.Size;
				MeasureChildren(size);
				this.ArrangeChildrenIfPossible();
                instructions.Invalidate(Zenmerio.Common.Graphics.InvalidationType.Frame);
			}
		}
		
		public void TriangleOverlayPressed()
		{
			TriangleSolverContext?.ToggleSolution();
		}
		
        public void CreateOrUpdateTriangle(TriangleForSolver displayTriangle)
		{
			var overlay = TriangleOverlay;
			if (overlay == null)
			{
					// The overlay builds its SolvedTriangleElement content through the factory,
					// and a press toggles the solution through TriangleOverlayPressed.
					overlay = new InvisibleButtonOverlayElement(
						this,
						e => new SolvedTriangleElement(e, displayTriangle) { ForegroundColor = Color.White },
						TriangleOverlayPressed);
					TriangleOverlay = overlay;
			}
			else
			{
				// Relies on the content having been created as a SolvedTriangleElement by the
				// branch above.
				var triangleElement = overlay.Content as SolvedTriangleElement;
				triangleElement.Triangle = displayTriangle;
				triangleElement.Invalidate(Zenmerio.Common.Graphics.InvalidationType.Frame);
			}
        }
		
		public void CreateFields()
		{
			TriangleSolverFieldsGridElement fieldsElement = new TriangleSolverFieldsGridElement(this);
			FieldsElement = fieldsElement;
			
			foreach (var name in VertexAndEdgeNames)
			{
				// Each lambda captures that iteration's name, so every invisible button reports
				// its own field to the context.
				fieldsElement.FieldNamed(name).InvisibleButton.PressAction = () => ButtonPressedOnFieldWithName(name);
			}
		}
		
		public void ClearAllFields()
		{
			TriangleSolverFieldsGridElement fieldsElement = FieldsElement;
			foreach (var name in VertexAndEdgeNames)
			{
				var field = fieldsElement.FieldNamed(name);
				// Each field gets a fresh empty state styled as user-entered, so cleared fields
				// look like editable inputs rather than computed results.
				var state = TextExpressionUIStates.CreateEmpty(false);
				CalculatorStyleSheets.EnteredTriangleSolverField.Apply(state);
				field.UpdateExpression(state, true);
			}
			
			// Also blanks the area readout so no stale area stays after the fields are cleared.
			UpdateArea("");
		}
						
        public override KeyboardGroup WhichKeyboard
        {
            get
            {
                return KeyboardGroups.TriangleSolver;
            }
        }
		
		public void UpdateArea(string text)
		{
			var areaElement = FieldsElement.AreaDisplayElement;
			areaElement.Text = text;
            areaElement.Invalidate();
		}
		
        public override void SetDisplayMode(SizeF size)
        {
            base.SetDisplayMode(size);
            var mode = GetDisplayMode(size);
            // The recorded mode is what the parameterless ComponentProportions reads during
            // arranging.
            DisplayMode = mode;
        }
		
        public void CreateChildren(TriangleSolverModel model)
        {
            CreateFields();
            UpdateState(model);
        }
		
        public void UpdateAllFields(TriangleSolverModel model)
        {
            // With no solved triangle the empty one is used, so the loop still runs over its
            // entries instead of failing on null.
            var solvedTriangle = model.SolvedTriangle ?? TrianglesForSolver.Empty;
            var triangleState = solvedTriangle.State;
            var textOfSidesAndAngles = solvedTriangle.SidesAndAngles;
            var currentFieldName = model.ActiveFieldViewModelKey;
            foreach (var entry in textOfSidesAndAngles)
            {
                var dws = entry.Value;
                var computed = !dws.EnteredByUser;
                var known = dws.IsKnown;
                TextExpressionUIState expressionState = null;
                var key = entry.Key;
                // Only values the solver worked out and knows are shown as numbers, fixed to five
                // decimal places and styled as computed; user-entered or unknown ones fall back to
                // the stored expression.
                if (known && computed)
                {
                    double value = dws.X.Value;
                    var options = DecimalDisplayOptionsFactory.AlwaysDecimalWithPlaces(5);
                    expressionState = TextExpressionUIStates.Create(NumberFormatAdditions.DisplayString(value, options), 0, false, null, true);
                    CalculatorStyleSheets.ComputedTriangleSolverField.Apply(expressionState);
                }
                else
                {
                    TokenExpressionGenericPropertyStore store = model.GetStore(key);
                    // The stored display is used only when CommonDebug.ReturningNullCheck accepts
                    // the store; otherwise the state stays null and the field is left untouched.
                    if (CommonDebug.ReturningNullCheck(store))
                    {
                        // The as cast gives null for any display that is not a
                        // TextExpressionUIState, and such a field is skipped.
                        expressionState = store.GetDisplay() as TextExpressionUIState;
                    }
                }
                if (expressionState != null)
                {
                    var field = FieldNamed(key);
                    var isActiveField = key == currentFieldName;
                    // Only the field matching the model's active key is put into editing mode.
                    expressionState.Editing = isActiveField;
                    field.UpdateExpression(expressionState, true);
                }
            }
		}
        
		public void UpdateState(TriangleSolverModel model)
		{
            var instructionText = model.Instructions;
			var displayTriangle = model.DisplayTriangle;
			var areaText = model.AreaText;
            var solvedTriangle = model.SolvedTriangle;
			// Instructions first, then triangle, area and fields.
			CreateOrUpdateInstructions(instructionText);
			CreateOrUpdateTriangle(displayTriangle);
			UpdateArea(areaText);
			UpdateAllFields(model);
		}

        public float TopMarginProportion
        {
            get
            {
                // A top margin is reserved only when the app type is a CalculatorFamilyAppType
                // that returns title bar info.
                var titleBarInfo = (AppEnvironment.AppType as CalculatorFamilyAppType)?.GetTriangleSolverTitleBarInfo();
                if (titleBarInfo != null)
                {
                    return .008F;
                }
                return 0F;
            }
        }

        public float KeyboardPortraitHeightProportion => .35F;
        public float FieldsHeightPortraitProportion => .22F;
        public float TriangleHeightPortraitProportion => .29F;
        /// <summary>
        /// The text row takes what is left: 1 − 0.35 − 0.22 − 0.29 − 0.008 = 0.132 with a margin,
        /// or 0.14 without.
        /// </summary>
        public float TextHeightPortraitProportion => 1F - KeyboardPortraitHeightProportion - FieldsHeightPortraitProportion - TriangleHeightPortraitProportion - TopMarginProportion;

        public float KeyboardLandscapeHeightProportion => 0.20F;
        public float FieldsHeightLandscapeProportion => .30F;
        public float TriangleHeightLandscapeProportion => .40F;
        /// <summary>
        /// Landscape leaves 1 − 0.20 − 0.30 − 0.40 − 0.008 = 0.092 for text, or 0.10 without a
        /// margin.
        /// </summary>
        public float TextHeightLandscapeProportion => 1F - KeyboardLandscapeHeightProportion - FieldsHeightLandscapeProportion - TriangleHeightLandscapeProportion - TopMarginProportion;

        public TriangleSolverFieldElement FieldNamed(string vertexOrEdgeName)
        {
            return FieldsElement.FieldNamed(vertexOrEdgeName);
        }

        private List<IElement> ChildrenList()
        {
            // This order must match the proportion lists after their leading margin entry: text,
            // triangle, fields, keyboard.
            var list = new List<IElement>() { Instructions, TriangleOverlay, FieldsElement };
            var keyboard = Keyboard;
            if (keyboard != null)
            {
                list.Add(keyboard);
            }
            return list;
        }

        public void ButtonPressedOnFieldWithName(string fieldName)
        {
            TriangleSolverContext.ButtonPressedOnFieldWithName(fieldName);
        }

        public void ActivateFieldWithName(string fieldName)
        {
            foreach (var name in VertexAndEdgeNames)
            {
                var field = FieldNamed(name);
                var contentElement = field.ContentElement;
                var state = contentElement.ExpressionUIState;
                if (state != null)
                {
                    // The cursor state is captured first so the field is redrawn only when it
                    // actually changed.
                    var cursorState = contentElement.CursorState;
                    if (name == fieldName)
                    {
                        state.BeginEditingAtAnyLevel();
                        contentElement.CursorState = CursorState.BlinkingOnLong;
                    }
                    else
                    {
                        state.StopEditingTree();
                        contentElement.CursorState = CursorState.Off;
                    }

                    var newCursorState = contentElement.CursorState;
                    // Fields whose cursor already matched skip the refresh, so switching the
                    // active field redraws just the two fields involved.
                    if (cursorState != newCursorState)
                    {
                        field.UpdateWithExistingState(true);
                    }
                }
            }
        }

        private List<float> ComponentProportionsPortrait()
        {
            // Five shares from top to bottom, summing to 1 because the text share is the
            // remainder.
            return new List<float>()
            {
                TopMarginProportion,
                TextHeightPortraitProportion,
                TriangleHeightPortraitProportion,
                FieldsHeightPortraitProportion,
                KeyboardPortraitHeightProportion
            };
        }

        private List<float> ComponentProportionsLandscape()
        {
            return new List<float>()
            {
                TopMarginProportion,
                TextHeightLandscapeProportion,
                TriangleHeightLandscapeProportion,
                FieldsHeightLandscapeProportion,
                KeyboardLandscapeHeightProportion
            };
        }

        private List<float> ComponentProportions(SizeF internalAvailable)
        {
            DeviceDisplayMode mode = GetDisplayMode(internalAvailable);
            return ComponentProportions(mode);
        }

        private List<float> ComponentProportions()
        {
            DeviceDisplayMode mode = DisplayMode;
            return ComponentProportions(mode);
        }

        private List<float> ComponentProportions(DeviceDisplayMode mode)
        {
            List<float> proportions = null;
            switch (mode)
            {
                case DeviceDisplayMode.Portrait:
                    proportions = ComponentProportionsPortrait();
                    break;
                case DeviceDisplayMode.Landscape:
                    proportions = ComponentProportionsLandscape();
                    break;
                default:
                    // Modes that fall between Portrait and Landscape in enum order reuse portrait
                    // proportions; any other mode gets an empty list, so nothing is measured.
                    if (mode > DeviceDisplayMode.Portrait && mode < DeviceDisplayMode.Landscape)
                    {
                        proportions = ComponentProportionsPortrait();
                    }
                    else
                    {
                        proportions = new List<float>();
                    }
                    break;
            }
            return proportions;
        }

        public void ArrangeChildren(List<float> proportions)
        {
            List<ILayout> children = GetDefaultChildren().ToList<ILayout>();
            // The blank leading layout takes the top-margin share, aligning the five proportions
            // with the margin plus the four real children.
            children.Insert(0, new GenericLayout());
            this.ArrangeChildrenInColumn(children, proportions.ToArray());
        }

        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            var proportions = ComponentProportions();
            ArrangeChildren(proportions);
        }

        private void MeasureChildren(SizeF internalAvailable, List<float> proportions)
        {
            var children = GetDefaultChildren().ToList();
            // Drops the top-margin share so index 0 matches the instructions element; the list is
            // built fresh per call, so removing from it is harmless.
            proportions.RemoveAt(0);
            float totalHeight = internalAvailable.Height;
            float width = internalAvailable.Width;
            for (int index = 0; index < children.Count; index++)
            {
                // Children without a matching share are not measured, for example all of them when
                // the list was empty.
                if (proportions.Count > index)
                {
                    float proportion = proportions[index];
                    // For a height of 1000 in portrait, the triangle row gets 1000 × 0.29 = 290.
                    var height = totalHeight.MultiplyAndRound(proportion);
                    var size = new SizeF(width, height);
                    children[index].Measure(size);
                }
            }
        }

        public override void MeasureChildren(SizeF internalAvailable)
        {
            // Horizontal padding of 5% of the width on each side, e.g. 20 for a width of 400, with
            // no vertical padding.
            float grid = (internalAvailable.Width * .05f).RoundToFloat();
            var mathPadding = new ThicknessF(grid, 0, grid, 0);
            Instructions.SetPadding(mathPadding);
            var proportions = ComponentProportions(internalAvailable);
            MeasureChildren(internalAvailable, proportions);
        }
		
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            return ChildrenList();
        }

		public void UpdateExpression(string key, TextExpressionUIState state)
		{
            // Styling is applied before the update so the field renders with the entered style
            // straight away.
            CalculatorStyleSheets.EnteredTriangleSolverField.Apply(state);			
            var triangleSolverFieldElement = FieldNamed(key);
			triangleSolverFieldElement.UpdateExpression(state, true);
        }
		
		public void UpdateKeyboard()
		{
		}

        public override DeviceDisplayMode GetDisplayMode(SizeF size)
        {
            DeviceDisplayMode result;
            // Landscape only when the width is strictly more than 1.2 times the height: 1300×1000
            // is landscape, 1200×1000 is portrait.
            if (size.Width > 1.2f * size.Height)
            {
                result = DeviceDisplayMode.Landscape;
            }
            else
            {
                result = DeviceDisplayMode.Portrait;
            }

            return result;
        }
    }
}
