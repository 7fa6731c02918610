/*
 * Extension helpers that build display text and UI states for user equations and manage their
 * relation tokens. The label is assembled from three parts. A prefix holds the name and variables
 * or an implied leading 0, the expression supplies the middle, and a suffix holds an implied
 * trailing 0. ExpressionUIStates joins these parts into a nailed view plus plain text, or into
 * plain text alone, depending on the history format. Other helpers evaluate at a point, choose a
 * clear strategy, append a default relation to two-sided types, and list editor titles.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Zenmerio.Calculator.Core.Expressions.User
{
    static class UserEquationAdditions
    {
        /// <summary>
        /// Builds the name followed by a comma-separated list of variables. With default name g and
        /// variables x and y the result is "g(x, y)"; with no variables it is "g()".
        /// </summary>
        public static string FullDisplayName(this UserEquation source)
        {
            var result = source.DefaultDisplayName + "(";
            bool first = true;
            foreach (var v in source.VariableNames)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    result += ", ";
                }
                result += v;
            }
            result += ")";
            return result;
        }

        /// <summary>
        /// Uses a non-checking parameter that is disposed after the call. Exceptions from Evaluate,
        /// such as a cyclic definition, reach the caller, unlike in EvaluateXY. With default name
        /// g, input 2 and output 4 the result is "g(2)=4", each number formatted with the window's
        /// settings.
        /// </summary>
        public static string DisplayInputAndOutput(this UserEquation source, double input, IGetWindowModel window)
        {
            double output = double.NaN;
            using (var param = EvaluationParameters.NonChecking(input))
            {
                output = source.Evaluate(window, param);
            }
            var inputString = input.DisplayStringWithCurrentSettings(window);
            var outputString = output.DisplayStringWithCurrentSettings(window);
            return source.DefaultDisplayName + "(" + inputString + ")=" + outputString;
        }

        /// <summary>
        /// Uses the plain, non-editing forms of the prefix and suffix, so implied zeros next to a
        /// bare relation appear in the text.
        /// </summary>
        public static string FullDisplayNameWithValue(this UserExpression equation)
            => GetExpressionDisplayPrefix(equation, false, false)
            + equation.GetExpressionDisplayStringNonEditing()
            + GetExpressionDisplaySuffix(equation, false, false);

        /// <summary>
        /// The graph acts both as the window model for building the list-style states and as the
        /// owner of the label, and a graph-label style sheet in the given color is applied to every
        /// state.
        /// </summary>
        public static List<IExpressionUIState> StyledExpressionUIStatesForGraph<TGraph>(this UserExpression expression, TGraph graph, Color color) where TGraph : ILabeledGraphElement, IGetWindowModel
        {
            var expressions = expression.ExpressionUIStates(graph, UserExpressionDisplayType.List);
            var calculatorFontSize = CalculatorFonts.GraphLabelFontSize();
            var styleSheet = CalculatorStyleSheets.GraphLabelStyleSheet(color, calculatorFontSize);
            expressions.SetStyleSheet(styleSheet);
            return expressions;
        }

        /// <summary>
        /// Supplies placeholder text in place of the real expression. A lone relation token shows
        /// nothing in the notepad and a tap-to-enter prompt in lists; any other display type trips
        /// the debug assert. An empty stat-plot guess shows a trend-line prompt. Null means no
        /// override.
        /// </summary>
        private static List<IExpressionUIState> ShortEuiStateListOverride(this TokenExpression expression, IGetWindowModel getWindow, UserExpressionDisplayType displayType)
        {
            string overrideString = null;
            if (expression != null && expression.Count == 1 && expression[0].IsRelationToken())
            {
                switch (displayType)
                {
                    case UserExpressionDisplayType.Notepad:
                        overrideString = "";
                        break;
                    case UserExpressionDisplayType.List:
                        overrideString = $"{WJOperatingSystem.Current.TapVerb(true)} to enter";
                        break;
                    default:
                        CommonDebug.Assert(() => false);
                        break;
                }
            }
            if (displayType == UserExpressionDisplayType.StatPlotGuess
                && expression.Count == 0)
            {
                var verb = WJOperatingSystem.Current.TapVerb(true);
                overrideString = $"{verb} to guess a trend line";
            }
            if (overrideString != null)
            {
                return ExpressionUIStateLists.Constant(overrideString);
            }
            return null;
        }

        public static List<IExpressionUIState> ExpressionUIStates(this UserExpression equation, IGetWindowModel getWindow, UserExpressionDisplayType displayType)
        {
            var expression = equation.Expression;
            var result = ShortEuiStateListOverride(expression, getWindow, displayType);
            if (result != null)
            {
                return result;
            }

            // The first variants (forNailed false) feed the plain text and may include an implied
            // "0". The second variants (forNailed true) frame the nailed view, which never gets
            // that "0".
            var mutablePrefix1 = GetExpressionDisplayPrefix(equation, false, false);
            var mutablePrefix2 = GetExpressionDisplayPrefix(equation, false, true);
            var mutableSuffix1 = GetExpressionDisplaySuffix(equation, false, false);
            var mutableSuffix2 = GetExpressionDisplaySuffix(equation, false, true);

            var prefix = TextExpressionUIStates.Constant(mutablePrefix2);
            var mutableExpression = ExpressionUIStateFactories.Nailed.FromToken(expression, null);
            var suffix = TextExpressionUIStates.Constant(mutableSuffix2);
            // Bundles the prefix, the nailed token view and the suffix into one nailed state list.
            var nailedExpressionState = new ExpressionUIStateList(new List<IExpressionUIState> { prefix, mutableExpression, suffix }, ExpressionUIStateType.Nailed);

            // The whole label, including any implied zeros, is reduced to one constant text state.
            var immutableExpressionPiece1 = expression.GetDisplayString();
            var immutablePiece = TextExpressionUIStates.Constant(mutablePrefix1 + immutableExpressionPiece1 + mutableSuffix1);
            
            // Math format shows both the nailed and the plain form; every other format shows only
            // the plain text. A mystery function shows only its label, never its tokens.
            switch(getWindow.GetSettingsViaWM().HistoryFormat)
            {
                // IsMysteryFunctionString checks the expression's AttributeDisplayString, which is
                // the title that UserSetTitle writes. A mystery expression in Math format
                // therefore falls to the text-only branch.
                case CalculatorExpressionFormat.Math when !GuessMyFunctionGameStatics.IsMysteryFunctionString(expression.AttributeDisplayString):
                    result = new List<IExpressionUIState>() { nailedExpressionState, immutablePiece };
                    break;
                case CalculatorExpressionFormat.Linear:
                default:
                    result = new List<IExpressionUIState>() { immutablePiece };
                    break;
            }
            return result;
        }


        /// <summary>
        /// 
        /// Only handled elsewhere (in UserExpression):
        /// * Nothing (yes, really)
        /// 
        /// These immutable UserExpressions don't have prefixes:
        /// * Notepad, 
        /// * GuessMyFunctionGame
        /// * CritterGitter
        /// * StatPlot
        /// * DeviceOrientationGame
        /// * Inventory
        /// 
        /// </summary>
        public static string GetExpressionDisplayPrefix(this UserExpression expression, bool editing, bool forNailed)
        {
            string result = "";
            if (expression is UserEquation equation)
            {
                var type = equation.EquationsTabType;
                switch (type)
                {
                    // For these types, a relation as the first token with nothing before it gets
                    // an implied "0". When not editing, tokens "<y" read "0<y". While editing, the
                    // "0" appears only once the cursor has moved past the start.
                    case UserExpressionType.Inequality:
                    case UserExpressionType.Implicit_Function:
                        var expressionForDisplay = equation.Expression;
                        var token = expressionForDisplay.FirstOrDefault();
                        if (!forNailed && token != null && token.TokenType.IsRelation())  // eg ">"
                        {
                            if (!editing || expressionForDisplay.GetCursorLogicalIndex() > 0)
                            {
                                result = "0";
                            }
                        }
                        else
                        {
                            result = "";
                        }
                        break;
                    case UserExpressionType.Constants:
                        // Constants use the resolved display name, so an edited title replaces the
                        // default name, and no variable list is shown.
                        result = $"{equation.DisplayNameResolved}=";
                        break;
                    default:
                        // Every other type reads like "g(x) =", built from FullDisplayName.
                        result = $"{equation.FullDisplayName()} =";
                        break;
                }
            }
            return result;
        }



        /// <summary>
        /// Mirrors the prefix rule at the other end. In two-sided types, a trailing relation gets
        /// an implied "0": "x+y&gt;" reads "x+y&gt;0", except while editing with the cursor at the
        /// end.
        /// </summary>
        public static string GetExpressionDisplaySuffix(this UserExpression userExpression, bool editing, bool forNailed)
        {
            string result = "";
            if (userExpression is UserEquation equation && equation.EquationsTabType.IsTwoSided())
            {
                var mutableExpression = equation.Expression;
                var lastToken = mutableExpression.LastOrDefault();
                if (!forNailed && lastToken != null && lastToken.TokenType.IsRelation())
                {
                    if (!editing || !mutableExpression.CursorIsAtEnd())
                    {
                        result = "0";
                    }
                }
            }
            return result;
        }

        public static Color GetColor(this UserEquation equation, IGetWindowModel window, int indexInList)
        {
            var type = equation.EquationsTabType;
            // The color comes from the list position and the expression type alone.
            return UserExpressionStore.UserEquationColor(null, indexInList, type);
        }

        /// <summary>
        /// Works on the evaluation form, so implicit functions are judged after their terms have
        /// been collected on one side.
        /// </summary>
        public static ContinuityType GetContinuityType(this UserEquation equation)
            => equation.ExpressionForEvaluation().GetContinuityType();

        public static List<string> GetEditorContextTitles(this UserEquation equation)
        {
            var result = new List<string>();
            switch (equation.EquationsTabType)
            {
                case UserExpressionType.Constants:
                    result.Add(equation.DisplayNameResolved);
                    break;
                case UserExpressionType.Inequality:
                    result.Add("Inequality");
                    break;
                case UserExpressionType.Implicit_Function:
                    // Implicit functions get two titles, the specific one first and then the
                    // generic one.
                    result.Add("Implicit function");
                    result.Add("Function");
                    break;
                default:
                    result.Add("Function");
                    break;
            }
            return result;
        }

        public static bool IsOnAndValid(this UserEquation equation)
        {
            var expression = equation.Expression;
            // Both must hold: an equation that is switched off counts as not valid even when it
            // parses.
            if (equation.IsOn && expression.ParseOutcome().ParseSucceeded)
            {
                return true;
            }
            return false;
        }

        public static void InsertRelationTokenIfNeeded(this UserEquation equation)
        {
            var type = equation.EquationsTabType;

            // For two-sided equations, insert the default relation if there isn't one yet.
            if (type.IsTwoSided())
            {
                Func<ITreeToken, bool> pred = t => t.TokenType.IsRelation();
                var expression = equation.Expression;
                // FindDescendant searches the whole token tree, so a relation nested anywhere
                // blocks the insertion, not only one at the top level.
                var existingRelation = expression.FindDescendant(pred);
                if (existingRelation == null)
                {
                    var defaultRelation = type.DefaultRelationToken();
                    if (defaultRelation.ReturningNullCheck())
                    {

                        // Appends the relation at the end and passes FixedCursorIndex so that the
                        // insertion does not move the cursor.
                        expression.Insert(expression.Count, TokenExpressionInsertionCursorHandlings.FixedCursorIndex, defaultRelation);
                    }
                }
            }
        }

        /// <summary>
        /// Reads ExpressionType directly, without the None fallback that EquationsTabType applies
        /// to a null mode.
        /// </summary>
        public static bool IsTwoSided(this UserEquation equation) => equation.MyEquationsTabMode.ExpressionType.IsTwoSided();


        /// <summary>
        /// x and y are window dependent.
        /// </summary>
        public static double EvaluateXY(this UserEquation equation, IGetWindowModel window, double x, double y)
        {
            // Stays NaN when Evaluate throws for any reason, including a cyclic definition or a
            // missing compiled function.
            double result = double.NaN;
            using (var param = EvaluationParameters.XY(x, y))
            {
                try
                {
                    result = equation.Evaluate(window, param);
                }
                catch
                {
                    // NaN is a pretty universal failure value.
                }
            }
            return result;
        }

        public static ClearStrategy GetClearStrategy(this UserEquation equation)
        {
            // Reset relies on this choice, so clearing a two-sided equation uses the relation
            // strategy instead of the default one.
            if (equation.EquationsTabType.IsTwoSided())
            {
                return ClearStrategies.Relation;
            }
            return ClearStrategies.Default;
        }
    }
}
