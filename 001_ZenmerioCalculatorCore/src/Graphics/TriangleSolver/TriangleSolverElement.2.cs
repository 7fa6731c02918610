using System;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics.TriangleSolver;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using System.Drawing;
using Zenmerio.Calculator.Core.Maths.TriangleSolver;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Contexts.TriangleSolver;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common.Graphics.Expressions;
namespace Zenmerio.Calculator.Core.Graphics.TriangleSolver
{

    /// <summary>
    /// The screen for solving a triangle: an instruction text, a tappable picture of the triangle,
    /// a grid of six fields with the area, and a keypad, stacked in one column.
    /// </summary>
    public class TriangleSolverElement : ElementWithOrientationDependentKeyboard
    {
        /// <summary>
        /// CreateChildren builds the field grid before anything reads FieldsElement, and UpdateArea
        /// inside it depends on that grid existing.
        /// </summary>
        public TriangleSolverElement(TriangleSolverContext context, string instructions, TriangleForSolver displayTriangle, string areaText) : base(context)
        {
            CreateChildren(instructions, displayTriangle, areaText, null);
            this.BackgroundColor = Color.Black;
        }
        public TextElement Instructions { get; set; }
        /// <summary>
        /// Computed values use this colour so they can be told apart from values the user typed,
        /// which use EnteredValueColor.
        /// </summary>
        public static Color ComputedValueColor { get { return Color.FromArgb(0xFF, 0xFF, 0x3F, 0x3F); } }
        public static Color EnteredValueColor { get { return Color.White; } }
        public InvisibleButtonOverlayElement TriangleOverlay { get; set; }
        public Dictionary<string, TextExpressionContentElement> Fields { get; set; }
        public TriangleSolverContext TriangleSolverContext { get { var res = this.Context as TriangleSolverContext; return res; } }
        public TriangleSolverFieldsGridElement FieldsElement { get; set; }
        /// <summary>
        /// A new list is built on each call. Upper-case names are vertices (angles) and lower-case
        /// names are the opposite edges (sides); FieldNamed relies on that case difference.
        /// </summary>
        public List<string> VertexAndEdgeNames { get { return new List<string>() { "A", "B", "C", "a", "b", "c" }; } }
        /// <summary>
        /// On first use this only creates the element. Later calls change the text, clear the old
        /// layout and measure and arrange again at the current size, because the new text may need
        /// a different font size.
        /// </summary>
        public void CreateOrUpdateInstructions(string text)
        {
            var instr = Instructions;
            if (instr == null)
            {
                instr = new TextElement(text, PCLFonts.TriangleSolverInstructionsFont);
                instr.ShrinkTextToFit = true;
                this.Instructions = instr;
                instr.TextColor = Color.White;
            }
            else
            {
                instr.Text = text;
                instr.ClearLayout();
                var size = Arranged.Size;
                var t = size;
                MeasureChildren(t);
                ArrangeChildrenIfPossible();
                instr.Invalidate();
            }
        }
        /// <summary>
        /// The picture is wrapped in an invisible button, so tapping it asks the context to toggle
        /// the solution. Later calls swap in the triangle on the existing element rather than
        /// replacing it.
        /// </summary>
        public void CreateOrUpdateTriangle(TriangleForSolver displayTriangle)
        {
            var trangleOverlay = this.TriangleOverlay;
            if (trangleOverlay == null)
            {
                var solvedTriangle = new SolvedTriangleElement(displayTriangle) { ForegroundColor = Color.White };
                trangleOverlay = new InvisibleButtonOverlayElement(solvedTriangle);
                this.TriangleOverlay = trangleOverlay;
                var button = trangleOverlay.Button;
                button.PressAction = () =>
                {
                    TriangleSolverContext context = TriangleSolverContext;
                    if (context != null)
                        context.ToggleSolution();
                };
            }
            else
            {
                // This assumes the overlay content is always the SolvedTriangleElement created
                // above; any other content would give null here.
                var solvedElement = trangleOverlay.Content as SolvedTriangleElement;
                solvedElement.Triangle = displayTriangle;
                solvedElement.Invalidate();
            }
        }
        public void CreateFields()
        {
            var fieldsElement = new TriangleSolverFieldsGridElement();
            this.FieldsElement = fieldsElement;
            var vertexAndEdgeNames = VertexAndEdgeNames;
            foreach (var name in vertexAndEdgeNames)
            {
                var field = fieldsElement.FieldNamed(name);

                var button = field.InvisibleButton;
                // The lambda captures the loop variable, which is safe here because foreach gives
                // each iteration its own variable in C# 5 and later.
                button.PressAction = () =>
                {
                    ButtonPressedOnFieldWithName(name);
                };
            }
        }
        /// <summary>
        /// Resets all six fields to empty entered-style expressions and blanks the area.
        /// CreateFields must already have run.
        /// </summary>
        public void ClearAllFields()
        {
            TriangleSolverFieldsGridElement fieldsElement = this.FieldsElement;
            var vertexAndEdgeNames = this.VertexAndEdgeNames;

            foreach (var name in vertexAndEdgeNames)
            {
                var field = fieldsElement.FieldNamed(name);
                var expressionUIState = TextExpressionUIStateFactory.CreateEmpty(false);
                StyleSheets.EnteredTriangleSolverField.Apply(expressionUIState);
                field.UpdateExpression(expressionUIState, true);
            }
            UpdateArea(String.Empty);
        }





        #region nonoperators function
        public override Zenmerio.Calculator.Core.Keyboard.KeyboardGroup WhichKeyboard
        {
            get { return Zenmerio.Calculator.Core.Keyboard.KeyboardGroup.TriangleSolver; }
        }
        public void UpdateArea(string text)
        {
            var fieldsElement = FieldsElement;
            var areaElement = fieldsElement.AreaDisplayElement;
            areaElement.Text = text;
            areaElement.Invalidate();
        }


        public override void PrepareToLayout(RectangleF rect)
        {
            base.PrepareToLayout(rect);
            // A square rectangle counts as portrait, because the test is a strict greater-than.
            bool landscape = rect.Width > rect.Height;
            DisplayMode = landscape ? DeviceDisplayMode.Landscape : DeviceDisplayMode.Portrait;
        }
        public void CreateChildren(string instructions, TriangleForSolver displayTriangle, string areaText, TriangleForSolver solution)
        {
            CreateFields();
            UpdateSolution(instructions, displayTriangle, areaText, solution);
        }
        public override void MeasureChildren(SizeF available)
        {
            var width = available.Width;
            // The instruction text gets a 5% horizontal margin on each side, rounded, for example
            // 400 wide gives 20 on each side.
            var margin = (width * 0.05f).RoundToFloat();
            var thickness = new ThicknessF(margin, 0, margin, 0);
            var text = Instructions;
            text.Padding = thickness;
            base.MeasureChildren(available);
        }

        /// <summary>
        /// Only values that are known and were not entered by the user are filled in, in the
        /// computed style. Unknown values are cleared to an empty entered-style field. Known values
        /// the user entered are left as they are.
        /// </summary>
        public void UpdateCalculatedFields(TriangleForSolver triangle)
        {
            var state = triangle.State;
            var dict = triangle.SidesAndAngles;
            foreach (var pair in dict)
            {
                var value = pair.Value;
                // Despite its name, this flag is true when the value was not entered by the user,
                // that is when it was computed.
                var userEntered = !value.EnteredByUser;
                var isKnown = value.IsKnown;
                TextExpressionUIState expressionUIState = null;
                if (isKnown)
                {
                    if (userEntered)
                    {
                        var x = value.X;
                        var d = x.Value;
                        // This is the value as it is shown in the field.
                        var text = d.DisplayString(5, 99, false, false);
                        expressionUIState = new TextExpressionUIState(text, 0, false);
                        StyleSheets.ComputedTriangleSolverField.Apply(expressionUIState);
                    }
                }
                else
                {
                    expressionUIState = TextExpressionUIStateFactory.CreateEmpty(false);
                    StyleSheets.EnteredTriangleSolverField.Apply(expressionUIState);
                }
                if (expressionUIState != null)
                {
                    var key = pair.Key;
                    var field = this.FieldNamed(key);
                    field.UpdateExpression(expressionUIState, true);
                }
            }
        }
        public void UpdateSolution(string instructions, TriangleForSolver displayTriangle, string areaText, TriangleForSolver solution)
        {
            CreateOrUpdateInstructions(instructions);
            CreateOrUpdateTriangle(displayTriangle);
            UpdateArea(areaText);
            if (solution != null)
                UpdateCalculatedFields(solution);
        }


        /// <summary>
        /// A small top margin is reserved only when the app type supplies title-bar info; otherwise
        /// it is zero.
        /// </summary>
        public float TopMarginProportion
        {
            get
            {
                var testingInfo = CalculatorEnvironment.AppType.GetTriangleSolverTitleBarInfo();
                if (testingInfo != null)
                    return 0.008f;
                return 0;
            }
        }

        public float KeyboardPortraitHeightProportion
        {
            get { return 0.35f; }
        }
        public float FieldsHeightPortraitProportion { get { return 0.22f; } }
        public float TriangleHeightPortraitProportion { get { return 0.29f; } }
        /// <summary>
        /// The text band takes whatever the other bands leave. In portrait with no top margin that
        /// is 1 - 0.35 - 0.22 - 0.29 = 0.14.
        /// </summary>
        public float TextHeightPortraitProportion
        {
            get
            {
                return 1 - KeyboardPortraitHeightProportion - FieldsHeightPortraitProportion - TriangleHeightPortraitProportion - TopMarginProportion;
            }
        }




        public float KeyboardLandscapeHeightProportion { get { return 0.2f; } }
        public float FieldsHeightLandscapeProportion { get { return 0.3f; } }
        public float TriangleHeightLandscapeProportion { get { return 0.4f; } }
        /// <summary>
        /// In landscape with no top margin this is 1 - 0.2 - 0.3 - 0.4 = 0.1.
        /// </summary>
        public float TextHeightLandscapeProportion
        {
            get
            {
                return 1 - KeyboardLandscapeHeightProportion - FieldsHeightLandscapeProportion - TriangleHeightLandscapeProportion - TopMarginProportion;
            }
        }
        public TriangleSolverFieldElement FieldNamed(string vertexOrEdgeName)
        {
            var fieldsElement = FieldsElement;
            var res = fieldsElement.FieldNamed(vertexOrEdgeName);
            return res;
        }
        //end of nonoperator functions

        #endregion

        #region nonoperator functions
        private List<IElement> ChildrenList()
        {



            // The order here (instructions, triangle, fields, keyboard) must match the order of
            // the proportion lists after the leading top-margin entry.
            var res = new List<IElement> { this.Instructions, TriangleOverlay, FieldsElement };
            var keyboard1 = Keyboard;
            if (keyboard1 != null)
                res.Add(keyboard1);
            return res;
        }




        public void ButtonPressedOnFieldWithName(string fieldName)
        {
            var context = TriangleSolverContext;
            context.ButtonPressedOnFieldWithName(fieldName);
        }
        public void ActivateFieldWithName(string fieldName)
        {
            var vertexAndEdgeNames = VertexAndEdgeNames;
            foreach (var name in vertexAndEdgeNames)
            {
                var field = FieldNamed(name);
                var expression = field.ContentElement.ExpressionElement;
                var oldCursorState = expression.CursorState;
                if (name == fieldName)
                {
                    expression.GetTextExpressionUIState().Editing = true;
                    expression.CursorState = CursorState.BlinkingOnLong;
                }
                else
                {
                    expression.GetTextExpressionUIState().Editing = false;
                    expression.CursorState = CursorState.Off;
                }
                var newCursorState = expression.CursorState;
                if (oldCursorState != newCursorState)
                    expression.Update(expression.GetTextExpressionUIState(), InvalidationTypes.Now);
            }
        }
        #endregion

        #region override functions
        /// <summary>
        /// A DummyLayout is put first so that proportions[0], the top margin, sizes empty space.
        /// The keyboard gets insets of 4% of the width and 2% of the height. Without a keyboard
        /// there are only four slots, so the extra trailing proportion is dropped to keep the
        /// counts equal.
        /// </summary>
        public void ArrangeChildren(List<float> proportions)
        {
            var childrenList = ChildrenList();
            var arrangeChildren = new List<ILayout>();
            var count = childrenList.Count;
            arrangeChildren.Add(new DummyLayout());
            for (int i = 0; i < count; i++)
            {
                ILayout toAdd = null;
                var child = childrenList[i];
                if (child == Keyboard)
                {
                    var arranged = Arranged;
                    var width = arranged.Width;
                    var height = arranged.Height;
                    var horizMarginF = width * 0.04f;
                    var horizMarginN = horizMarginF.RoundToFloat();
                    var vertMarginF = height * 0.02f;
                    var vertMarginN = vertMarginF.RoundToFloat();
                    var insets = new ThicknessF(horizMarginN, vertMarginN, horizMarginN, vertMarginN);
                    toAdd = new ElementWithInsets(child, insets);
                }
                else
                {
                    toAdd = child;
                }
                arrangeChildren.Add(toAdd);
            }

            //adjust proportions counts, if necessary
            while (proportions.Count > arrangeChildren.Count)
                proportions.RemoveAt(proportions.Count - 1);

            this.ArrangeChildrenInColumn(arrangeChildren, proportions.ToArray());
        }
        public void ArrangeChildrenPortrait()
        {
            var proportions = new List<float> { TopMarginProportion, TextHeightPortraitProportion, TriangleHeightPortraitProportion, FieldsHeightPortraitProportion, KeyboardPortraitHeightProportion };
            this.ArrangeChildren(proportions);
        }
        public void ArrangeChildrenLandscape()
        {
            var proportions = new List<float> { TopMarginProportion, TextHeightLandscapeProportion, TriangleHeightLandscapeProportion, FieldsHeightLandscapeProportion, KeyboardLandscapeHeightProportion };
            this.ArrangeChildren(proportions);
        }
        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            // Any other display mode leaves the children unarranged.
            switch (DisplayMode)
            {
                case DeviceDisplayMode.Portrait:
                    ArrangeChildrenPortrait();
                    break;

                case DeviceDisplayMode.Landscape:
                    ArrangeChildrenLandscape();
                    break;

                default:

                    break;

            }

        }


        //end of nonoperator functions

        #endregion
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            var res = ChildrenList();
            return res;
        }



        /// <summary>
        /// Values the user edits are always styled as entered before they are shown.
        /// </summary>
        public void UpdateExpression(String key, TextExpressionUIState state)
        {
            var style = StyleSheets.EnteredTriangleSolverField;
            style.Apply(state);
            var fieldElement = FieldNamed(key);
            fieldElement.UpdateExpression(state, true);
        }


        //end of overridden functions


        public void UpdateKeyboard()
        {
        }
    }
}
