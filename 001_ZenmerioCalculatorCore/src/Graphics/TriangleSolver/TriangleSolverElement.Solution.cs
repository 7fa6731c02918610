/*
 * Builds and refreshes the triangle solver screen: instructions text, the triangle drawing, area
 * text and entry fields looked up by the names of the triangle's sides and angles. The constructor
 * creates the fields and then fills the screen through UpdateSolution. UpdateSolution refreshes
 * instructions, triangle and area on every call, and writes computed values into the fields only
 * when a solution is given. Layout chooses landscape or portrait from the rectangle's shape. Each
 * arrangement splits the screen into five bands by proportion, from top margin to keyboard.
 */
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

    partial class TriangleSolverElement
    {
        public TriangleSolverElement(TriangleSolverContext context, string instructions, TriangleForSolver displayTriangle, string areaText) : base(context)
        {
            // No solution is passed yet, so the fields are created but none receives a computed
            // value.
            CreateChildren(instructions, displayTriangle, areaText, null);
            this.SetBackgroundColor(Color.Black);
        }
        public TextElement Instructions { get; set; }
        /// <summary>
        /// Opaque colour with red 255 and green and blue 63, used for values the solver computed;
        /// values the user entered are white.
        /// </summary>
        public static Color ComputedValueColor { get { return Color.FromArgb(0xFF, 0xFF, 0x3F, 0x3F); } }
        public static Color EnteredValueColor { get { return Color.White; } }
        public InvisibleButtonOverlayElement TriangleOverlay { get; set; }
        public Dictionary<string, TextExpressionContentElement> Fields { get; set; }
        public TriangleSolverFieldsGridElement FieldsElement { get; set; }

        #region nonoperators function


        public override void PrepareToLayout(RectangleF rect)
        {
            base.PrepareToLayout(rect);
            // A square rectangle (equal sides) counts as portrait.
            bool landscape = rect.Width > rect.Height;
            DisplayMode = landscape ? DeviceDisplayMode.Landscape : DeviceDisplayMode.Portrait;
        }
        public void CreateChildren(string instructions, TriangleForSolver displayTriangle, string areaText, TriangleForSolver solution)
        {
            CreateFields();
            UpdateSolution(instructions, displayTriangle, areaText, solution);
        }

        public void UpdateCalculatedFields(TriangleForSolver triangle)
        {
            var state = triangle.State;
            var dict = triangle.SidesAndAngles;
            foreach (var pair in dict)
            {
                var value = pair.Value;
                // This flag is true when the value was not entered by the user,
                // that is when it was computed.
                var computed = !value.EnteredByUser;
                var isKnown = value.IsKnown;
                TextExpressionUIState expressionUIState = null;
                if (isKnown)
                {
                    // A known value the user entered gets no new state, so its field keeps what
                    // was typed. Only computed known values and unknown values are rewritten.
                    if (computed)
                    {
                        var x = value.X;
                        var d = x.Value;
                        var text = d.DisplayString(5, 99, false, false);
                        expressionUIState = new TextExpressionUIState(text, () => 0, false);
                        StyleSheets.ComputedTriangleSolverField.Apply(expressionUIState);
                    }
                }
                else
                {
                    // An unknown value gets an empty state styled as an entered field.
                    expressionUIState = TextExpressionUIStateFactory.CreateEmpty(false);
                    StyleSheets.EnteredTriangleSolverField.Apply(expressionUIState);
                }
                if (expressionUIState != null)
                {
                    var key = pair.Key;
                    // The result is used without a null check, so a field must exist for every key
                    // in SidesAndAngles.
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
            // With a null solution the fields keep their current contents.
            if (solution != null)
                UpdateCalculatedFields(solution);
        }

        #endregion
        #region nonoperator functions
        #endregion
        #region override functions
        public void ArrangeChildrenPortrait()
        {
            // Proportions run top to bottom: margin, text, triangle, fields, keyboard.
            var proportions = new List<float> { TopMarginProportion, TextHeightPortraitProportion, TriangleHeightPortraitProportion, FieldsHeightPortraitProportion, KeyboardPortraitHeightProportion };
            this.ArrangeChildren(proportions);
        }
        public void ArrangeChildrenLandscape()
        {
            // Landscape keeps the same top margin but uses its own text, triangle, fields and
            // keyboard proportions.
            var proportions = new List<float> { TopMarginProportion, TextHeightLandscapeProportion, TriangleHeightLandscapeProportion, FieldsHeightLandscapeProportion, KeyboardLandscapeHeightProportion };
            this.ArrangeChildren(proportions);
        }

        #endregion
    }
}
