/*
 * Defines a user-entered equation that has named variables and a graph mode, and turns it into
 * evaluable delegates and display strings. Each evaluation method calls Invalidate and then uses
 * the cached delegate _CachedFunction. They wrap it as a single value, a one-variable or
 * two-variable function returning NaN on failure, or a two-variable predicate returning false on
 * failure. The wrappers reuse one parameter object, which they set up before each call. The
 * extension methods build the shown text as prefix + body + suffix, chosen by GraphType, and
 * Evaluate uses VisitedExpressions to stop definitions that refer to each other.
 */
namespace Zenmerio.Calculator.Core.Expressions.Equations
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
    using Zenmerio.Calculator.Core.Expressions.Parser;
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;
    using Zenmerio.Calculator.Core.Keyboard;
    using Zenmerio.Common;
    using Zenmerio.Common.Debugging;

    using Newtonsoft.Json;

    /// <summary>
    /// Of the members declared here, only those tagged [JsonProperty] are written: IsOn,
    /// VariableNames, ExpressionDisplayStringOverride and GraphDrawingWidthMultiplier. IsReference
    /// keeps shared instances as references, and TypeNameHandling.All records item types.
    /// </summary>
    [JsonObject(MemberSerialization = MemberSerialization.OptIn, IsReference = true, ItemReferenceLoopHandling = ReferenceLoopHandling.Serialize, ItemTypeNameHandling = TypeNameHandling.All)]
    public class UserEquation : UserExpression, IReset, IDebugString
    {
        /// <summary>
        /// Json.NET builds instances through this constructor. IsOn starts as true, and a stored
        /// IsOn value then replaces it when properties are populated.
        /// </summary>
        [JsonConstructor]
        protected UserEquation()
        {
            this.IsOn = true;
        }

        /// <summary>
        /// Wraps the single variable name in a one-element list and defers to the list constructor.
        /// </summary>
        public UserEquation(string displayName, string variableName, EquationsTabMode graphType) : this(displayName, new List<string> { variableName }, graphType)
        {
        }

        public UserEquation(string displayName, List<string> variableNames, EquationsTabMode graphType) : base(displayName)
        {
            // The caller's list is stored by reference, so later changes to that list change
            // NVariables and FullDisplayName.
            this.VariableNames = variableNames;
            this.GraphType = graphType;
            this.Invalidate();
            this.GraphDrawingWidthMultiplier = 1;
            this.IsOn = true;
        }

        /// <summary>
        /// Parses the expression on every call. The result is true only when IsOn is set and the
        /// parse outcome is Succeeded.
        /// </summary>
        public bool IsOnAndValid()
        {
            if (this.IsOn)
            {
                var localExpression = this.Expression;
                ParseOutcome parse = localExpression.ParseOutcome();
                if (parse == ParseOutcome.Succeeded)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This is true even for inequalities.
        /// </summary>
        [JsonProperty]
        public bool IsOn { get; set; }

        public bool ShouldGraph
        {
            get
            {
                // Requires a non-empty expression by the IsEmpty rule, IsOn set, and at least one
                // variable. For example, "x^2" with VariableNames ["x"] and IsOn true gives true,
                // but the same equation with an empty VariableNames list gives false.
                bool valid = !this.IsEmpty && this.IsOn && this.NVariables > 0;
                return valid;
            }
        }

        public EquationsTabMode GraphType { get; set; }

        /// <summary>
        /// Function and Guess_My_Function_Game share the Equation keyboard. Any mode not listed
        /// hits the debug breakpoint hook and then throws ArgumentOutOfRangeException.
        /// </summary>
        public static KeyboardGroup GetKeyboardGroup(EquationsTabMode mode)
        {
            switch (mode)
            {
                case EquationsTabMode.Constants:
                    return KeyboardGroup.Constant;
                case EquationsTabMode.Function:
                    return KeyboardGroup.Equation;
                case EquationsTabMode.Polar:
                    return KeyboardGroup.EquationPolar;
                case EquationsTabMode.Parametric:
                    return KeyboardGroup.EquationParametric;
                case EquationsTabMode.Implicit_Function:
                    return KeyboardGroup.EquationXY;
                case EquationsTabMode.Inequality:
                    return KeyboardGroup.Inequality;
                case EquationsTabMode.Guess_My_Function_Game:
                    return KeyboardGroup.Equation;
            }

            CommonDebug.UnexpectedInputBreakpoint();
            throw new ArgumentOutOfRangeException(nameof(mode));
        }

        public bool IsEmpty
        {
            get
            {
                TokenExpression theExpression = this.Expression;
                var result = theExpression.IsEmpty; // possibly not empty, but no number either
                // A single token of inequality type, such as a lone comparison sign with nothing
                // around it, counts as empty here even though Count is 1.
                if (theExpression.Count == 1 && theExpression[0].TokenType.IsInequality())
                {
                    result = true; // not empty, but placeholder only
                }

                return result;
            }
        }

        /// <summary>
        /// Recomputed from GraphType on every read, so changing GraphType changes the keyboard at
        /// once.
        /// </summary>
        public KeyboardGroup Keyboard
        {
            get
            {
                EquationsTabMode mode = this.GraphType;
                KeyboardGroup returnMe = GetKeyboardGroup(mode);

                return returnMe;
            }
        }



        /// <summary>
        /// Order matters: it is the parameter order and the order shown by FullDisplayName.
        /// NVariables reads Count, so the list must not be null.
        /// </summary>
        [JsonProperty]
        public List<string> VariableNames
        {
            get;
            set;
        }



        /// <summary>
        /// When non-null, GetExpressionDisplayString shows this text instead of the expression's
        /// own; Reset sets it back to null.
        /// </summary>
        [JsonProperty]
        public string ExpressionDisplayStringOverride { get; set; }

        // this controls how many pixels it takes to draw out a graph plot series.
        [JsonProperty]
        public float GraphDrawingWidthMultiplier { get; set; }

        /// <summary>
        /// VisitedExpressions holds the equations being evaluated further up the current chain. If
        /// Add returns false, this equation is already on that chain, as when f uses g and g uses
        /// f, so a cyclic-definition error is thrown. It also throws when no cached delegate
        /// exists.
        /// </summary>
        public double Evaluate(IEvaluationParameter parameter)
        {
            this.Invalidate();
            if (parameter.VisitedExpressions.Add(this))
            {

                if (this._CachedFunction == null)
                {
                    throw new CalculatorParserException();
                }

                var result = (double)this._CachedFunction(parameter).ToDoubleWrapper();


                // Removing this equation after a successful evaluation lets it be used again
                // elsewhere in the same evaluation, as in f(x)+f(x).
                parameter.VisitedExpressions.Remove(this);
                return result;
            }

            string message2 = "Cyclic definitions detected!";
            throw new CalculatorParserException(message2);
        }

        /// <summary>
        /// When returnNullIfUndefined is set, an expression that does not parse gives null before
        /// Invalidate runs. A null cache gives null as well. The returned delegate captures
        /// workParameter, so every call reuses that one object.
        /// </summary>
        public Func<double, double> Function(NonCheckingUnivariateEvaluationParameter workParameter, bool returnNullIfUndefined)
        {
            if (returnNullIfUndefined)
            {
                ParseOutcome outcome = this.Expression.ParseOutcome();
                if (outcome != ParseOutcome.Succeeded)
                {
                    return null;
                }
            }

            this.Invalidate();
            if (this._CachedFunction == null)
            {
                return null;
            }


            // Each call calls Setup(x) on the shared parameter and then evaluates it. Any
            // exception becomes NaN, so a single bad x yields NaN rather than stopping the caller.
            Func<double, double> function = x =>
            {
                workParameter.Setup(x);
                try
                {
                    var result = (double) this._CachedFunction(workParameter).ToDoubleWrapper();
                    return result;
                }
                catch (Exception)
                {
                    return double.NaN;
                }
            };

            return function;
        }


        /// <summary>
        /// The same pattern as Function but for two inputs, with no parse check first. Null comes
        /// back only when no cached delegate exists.
        /// </summary>
        public Func<double, double, double> BivarFunction(XYEvaluationParameter workParameter)
        {
            this.Invalidate();
            if (this._CachedFunction == null)
            {
                return null;
            }

            Func<double, double, double> function = (x, y) =>
            {
                workParameter.Setup(x, y);
                try
                {
                    var result = (double) this._CachedFunction(workParameter).ToDoubleWrapper();
                    return result;
                }
                catch (Exception)
                {
                    return double.NaN;
                }
            };

            return function;
        }

        /// <summary>
        /// A point counts as true only when BoolPayload has a value and that value is true. A null
        /// payload or any exception gives false.
        /// </summary>
        public Func<double, double, bool> BoolFunction(XYEvaluationParameter xyParam)
        {
            this.Invalidate();
            if (this._CachedFunction == null)
            {
                return null;
            }

            Func<double, double, bool> function = (x, y) =>
            {
                xyParam.Setup(x, y);
                try
                {
                    bool? result = this._CachedFunction(xyParam).BoolPayload;
                    var realResult = result.HasValue && result.Value;
                    return realResult;
                }
                catch (Exception)
                {
                    return false;
                }
            };


            return function;
        }

        /// <summary>
        /// Clears tokens and resets the display override and the width multiplier to 1. IsOn,
        /// VariableNames and GraphType keep their values.
        /// </summary>
        public void Reset()
        {
            var localExpression = this.Expression;

            localExpression.Clear(); // I want to preserve the event handlers

            this.ExpressionDisplayStringOverride = null;
            this.GraphDrawingWidthMultiplier = 1;
        }

        /// <summary>
        /// For example, an override of "hidden" is returned as is. With no override, the
        /// expression's DisplayStringFoo is used.
        /// </summary>
        public string GetExpressionDisplayString()
        {
            var result = this.ExpressionDisplayStringOverride ?? this.Expression.DisplayStringFoo;
            return result;
        }

        public string ToDebugString()
        {
            // Uses the same prefix + body + suffix text as FullDisplayNameWithValue.
            var result = this.FullDisplayNameWithValue();
            return result;
        }

        /// <summary>
        /// This returns the number of variables in the function, e.g. the size of the parameter array.
        /// </summary>
        public override int NVariables => this.VariableNames.Count;
    }

    /// <summary>
    /// Display and helper extensions for UserEquation, mostly switching on GraphType.
    /// </summary>
    public static class UserEquationAdditions
    {
        /// <summary>
        /// Joins the variable names with ", " inside parentheses after DefaultDisplayName. For
        /// example, "f" with [x, y] gives "f(x, y)", and an empty list gives "f()".
        /// </summary>
        public static string FullDisplayName(this UserEquation source)
        {
            string returnMe = source.DefaultDisplayName + "(";
            bool first = true;
            foreach (string varName in source.VariableNames)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    returnMe += ", ";
                }
                returnMe += varName;
            }

            returnMe += ")";
            return returnMe;
        }

        /// <summary>
        /// For example, a Function-mode f(x) with body x^2 gives "f(x) =x^2". An Implicit_Function
        /// with body x^2+y^2-1 gives "x^2+y^2-1=0", since its prefix is empty.
        /// </summary>
        public static string FullDisplayNameWithValue(this UserEquation equation)
        {
            var prefix = equation.GetExpressionDisplayPrefix();
            var stuffToInsert = equation.GetExpressionDisplayString();
            var suffix = equation.GetExpressionDisplaySuffix();
            var returnMe = prefix + stuffToInsert + suffix;
            return returnMe;
        }

        /// <summary>
        /// Constants show the resolved name and "=". Implicit functions and inequalities have no
        /// prefix. Every other mode shows FullDisplayName followed by " =".
        /// </summary>
        public static string GetExpressionDisplayPrefix(this UserEquation equation)
        {
            string returnMe;
            switch (equation.GraphType)
            {
                case EquationsTabMode.Constants:
                    returnMe = equation.DisplayNameResolved + "=";
                    break;
                case EquationsTabMode.Implicit_Function:
                case EquationsTabMode.Inequality:
                    returnMe = string.Empty;
                    break;
                default:
                    returnMe = FullDisplayName(equation) + " =";
                    break;
            }

            return returnMe;
        }

        public static string DisplayStringForList(this UserEquation equation)
        {
            string text = equation.FullDisplayNameWithValue();
            


            EquationsTabMode mode = equation.GraphType;
            switch (mode)
            {
                case EquationsTabMode.Inequality:
                    {
                        // Inequalities have no prefix or suffix, so text is just the expression
                        // string. A single character there is replaced with a prompt to enter one.
                        if (text.Length == 1)
                        {
                            text = "Tap to enter";
                        }
                    }
                    break;
                default:
                {
                    break;
                }
            }

            return text;
        }

        public static string GetExpressionDisplaySuffix(this UserEquation equation)
        {
            // Only Implicit_Function adds a suffix, "=0", so its shown form reads as an equation
            // set to zero.
            string returnMe;
            switch (equation.GraphType)
            {
                case EquationsTabMode.Implicit_Function:
                    returnMe = "=0";
                    break;
                default:
                    returnMe = string.Empty;
                    break;
            }

            return returnMe;
        }

        public static Color GetColor(this UserEquation equation, int indexInList)
        {
            EquationsTabMode state = equation.GraphType;
            // Color depends on both the position in the list and the graph mode.
            Color returnMe = StaticUserExpressions.UserEquationColor(indexInList, state);
            return returnMe;
        }

        public static ContinuityType ContinuityType(this UserEquation equation)
        {
            TokenExpression expression = equation.Expression;
            // Defers to the expression's own ContinuityType.
            ContinuityType t = expression.ContinuityType();
            return t;
        }

        public static List<string> GetEditorContextTitles(this UserEquation equation)
        {
            // needs to be in an order.  the problem is initializing using AddRange, but not individual adds.
            var titles = new List<string>();

            // Implicit_Function is the only mode that gets two titles, "Implicit function" then
            // "Function". Constants use the resolved display name.
            switch (equation.GraphType)
            {
                case EquationsTabMode.Constants:
                    titles.Add(equation.DisplayNameResolved);
                    break;
                case EquationsTabMode.Inequality:
                    titles.Add("Inequality");
                    break;
                case EquationsTabMode.Implicit_Function:
                    titles.Add("Implicit function");
                    titles.Add("Function");
                    break;
                default:
                    titles.Add("Function");
                    break;
            }

            return titles;
        }
    }
}
