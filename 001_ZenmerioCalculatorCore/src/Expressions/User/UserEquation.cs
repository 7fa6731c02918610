/*
 * Holds a user-entered equation together with its equations-tab settings (on/off state, tab mode,
 * variable names and graph line width) and turns its cached compiled delegate into callable
 * evaluators. Evaluate and EvaluateToWrapper call the delegate once and use the parameter's
 * visited set to detect cycles. The univariate and bivariate factories instead return closures
 * that reuse one work parameter and turn any exception into NaN or false. Each path calls
 * Invalidate with the window model before reading _CachedFunction, and treats a null delegate as
 * undefined.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Expressions.User
{
    [JsonObject(MemberSerialization.OptIn, IsReference = false, ItemReferenceLoopHandling = ReferenceLoopHandling.Serialize, ItemTypeNameHandling = TypeNameHandling.Auto)]
    public class UserEquation : UserExpression, IReset, IDebugString, IGetWidthMultiplier
    {
        /// <summary>
        /// With Populate, a JSON object that lacks IsOn deserializes with IsOn set to true instead
        /// of the bool default of false.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [System.ComponentModel.DefaultValue(true)]
        public bool IsOn { get; set; }
        /// <summary>
        /// Has no JsonProperty, so the opt-in serialization leaves it out; VariableNames below is
        /// skipped the same way.
        /// </summary>
        public EquationsTabMode MyEquationsTabMode { get; set; }

        /// <summary>
        /// A missing value in JSON populates as 1, the same width that Setup and Reset restore.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [System.ComponentModel.DefaultValue(1f)]
        public float GraphDrawingWidthMultiplier { get; set; }

        public float GetWidthMultiplier()
        {
            return GraphDrawingWidthMultiplier;
        }

        public List<string> VariableNames { get; set; }

        /// <summary>
        /// Json.NET builds instances through this constructor, so deserialized objects and copies
        /// both start switched on before any further state is applied.
        /// </summary>
        [JsonConstructor]
        protected UserEquation() : base()
        {
            IsOn = true;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, then BecomeCompleteClone copies the state
        /// of other into the new instance.
        /// </summary>
        public UserEquation(UserEquation other) : this()
        {
            UserExpressionAdditions.BecomeCompleteClone(this, other);
        }


        /// <summary>
        /// The non-short-circuit &amp; evaluates all three operands. An equation with no variables,
        /// such as a named constant, never graphs even when it is on and non-empty.
        /// </summary>
        public bool ShouldGraph => !IsEmpty & IsOn & NVariables > 0;

        public override TokenExpression ExpressionForEvaluation()
        {
            TokenExpression expressionForEvaluation;
            var expression = Expression;

            // For implicit functions, all terms are collected on one side, so the evaluator works
            // on that form rather than on the relation as typed. Every other type evaluates the
            // expression unchanged.
            if (MyEquationsTabMode.ExpressionType == UserExpressionType.Implicit_Function)
            {
                expressionForEvaluation = expression.CollectAllTermsOnLeftSide();
            }
            else
            {
                expressionForEvaluation = expression;
            }
            return expressionForEvaluation;
        }


        /// <summary>
        /// A null mode yields None here. ExpressionForEvaluation and IsMysteryFunction, by
        /// contrast, dereference MyEquationsTabMode directly.
        /// </summary>
        public UserExpressionType EquationsTabType => MyEquationsTabMode?.ExpressionType ?? UserExpressionType.None;

        /// <summary>
        /// A convenience form for one variable: it wraps the name in a one-element list and chains
        /// to the list constructor.
        /// </summary>
        public UserEquation
            (
            string displayName, 
            string variableName,
            EquationsTabMode mode
            ) : this(displayName, new List<string>() { variableName }, mode)
        {
        }

        /// <summary>
        /// SetupExpression runs first. After it, the width always goes back to 1 and IsOn takes the
        /// given value, so calling Setup on an existing equation also resets those two settings.
        /// </summary>
        public void Setup
            (
            List<string> variableNames,
            EquationsTabMode mode,
            bool isOn,
            string defaultDisplayName,
            TokenExpression expression = null
            )
        {
            SetupExpression(defaultDisplayName, expression);
            VariableNames = variableNames;
            MyEquationsTabMode = mode;
            GraphDrawingWidthMultiplier = 1f;
            IsOn = isOn;
        }

        public UserEquation
            (
            string displayName, 
            List<string> variableNames,
            EquationsTabMode mode
            ) : base(displayName)
        {
            Setup(variableNames, mode, true, displayName);
        }

        public bool IsEmpty
        {
            get
            {
                var expression = Expression;
                var result = expression.IsEmpty;
                // An expression holding only a relation token, such as the one
                // InsertRelationTokenIfNeeded appends to an empty two-sided equation, still counts
                // as empty.
                if (expression.Count == 1 && expression[0].TokenType.IsRelation())
                {
                    result = true;
                }
                return result;
            }
        }


        public KeyboardGroup Keyboard => MyEquationsTabMode.GetKeyboardGroup();

        /// <summary>
        /// Returns true if this is a mystery equation, false otherwise.
        /// </summary>
        public override bool IsMysteryFunction()
        {
            // Both conditions must hold. The mode must be the guess-my-function game, and the
            // default display name must end in "1"; a name ending in any other character is not a
            // mystery function.
            if (MyEquationsTabMode.GetModeEnum() == EquationsTabModeEnum.GuessMyFunctionGame 
                && DefaultDisplayName.EndsWithInvariant("1"))
            {
                return true;
            }
            return false;
        }

        #region Evaluation

        public double Evaluate(IGetWindowModel getStore, IEvaluationParameter parameter)
        {
            Invalidate(getStore);
            // HashSet.Add returns false when this equation is already being evaluated further up
            // the same chain, which means the definition refers back to itself. The entry is
            // removed after a successful call, so later, non-nested references to the same
            // equation are still allowed.
            if (parameter.VisitedExpressions.Add(this))
            {
                if (_CachedFunction == null)
                {
                    // Invalidate has already run, so a null delegate here means the body could not
                    // be prepared. The exception carries no message, unlike the cycle case.
                    throw new CalculatorParserException();
                }
                var result = _CachedFunction(parameter).DoublePayload;
                parameter.VisitedExpressions.Remove(this);
                return result;
            }
            throw new CalculatorParserException("Cyclic definitions detected!");
        }

        /// <summary>
        /// Follows the same steps as Evaluate but returns the whole wrapper, leaving the caller to
        /// choose among its double, complex or boolean payloads.
        /// </summary>
        public IWrapper EvaluateToWrapper(IGetWindowModel getStore, IEvaluationParameter parameter)
        {
            Invalidate(getStore);
            if (parameter.VisitedExpressions.Add(this))
            {
                if (_CachedFunction == null)
                {
                    throw new CalculatorParserException();
                }
                var result = _CachedFunction(parameter);
                parameter.VisitedExpressions.Remove(this);
                return result;
            }
            throw new CalculatorParserException("Cyclic definitions detected!");
        }

        /// <summary>
        /// Checks to see if the body of this function can be evaluated.
        /// </summary>
        private bool SetupForFunctionEvaluation(IGetWindowModel store, bool evaluationWillReturnNullIfFunctionIsUndefined)
        {            
            // When the caller wants null for undefined functions, a failed parse returns false at
            // once and skips Invalidate. Otherwise the decision rests on whether Invalidate leaves
            // a delegate.
            if (evaluationWillReturnNullIfFunctionIsUndefined && Expression.ParseOutcome().ParseFailed())
            {
                return false;
            }
            Invalidate(store);
            
            if (_CachedFunction == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null when setup fails. Each call of the returned closure first calls Setup on
        /// the same workParameter, so calls must not overlap. These closures do not add the
        /// equation to the visited set.
        /// </summary>
        Func<double, T> UnivariateFunction<T>(
            IGetWindowModel getStore, NonCheckingUnivariateEvaluationParameter workParameter,
            bool returnNullIfUndefined,
            Func<IWrapper, T> getWrapperPayload,
            T nan
            )
        {
            if (SetupForFunctionEvaluation(getStore, returnNullIfUndefined))
            {
                return (double x) =>
                {
                    workParameter.Setup(x);
                    T result;
                    try
                    {
                        var wrapper = _CachedFunction(workParameter);
                        result = getWrapperPayload(wrapper);
                    }
                    catch (Exception)
                    {
                        // Any exception, including a parser or cycle exception thrown deeper in
                        // the chain, becomes the caller's nan value, so a plot gets gaps instead
                        // of failing.
                        result = nan;
                    }
                    return result;
                };
            }
            return null;
        }


        public Func<double, System.Numerics.Complex> ComplexFunction(IGetWindowModel getStore, NonCheckingUnivariateEvaluationParameter workParameter, bool returnNullIfUndefined)
            => UnivariateFunction(getStore, workParameter, returnNullIfUndefined, w => w.ComplexPayload, ComplexAdditions.NaN);
        /// <summary>
        /// returnNullIfUndefined defaults to true here, so a failed parse gives a null function
        /// rather than one that always returns NaN.
        /// </summary>
        public Func<double, double> Function(IGetWindowModel getStore, NonCheckingUnivariateEvaluationParameter workParameter, bool returnNullIfUndefined = true)
            => UnivariateFunction(getStore, workParameter, returnNullIfUndefined, w => w.DoublePayload, double.NaN);

        /// <summary>
        /// Unlike the univariate path, this checks no parse outcome. It only runs Invalidate and
        /// returns null when no delegate is left.
        /// </summary>
        Func<double, double, T> GenericBivarFunction<T>(IGetWindowModel getStore, XYEvaluationParameter workParameter, Func<IWrapper, T> getPayload, T nan)
        {
            Invalidate(getStore);
            if (_CachedFunction == null)
            {
                return null;
            }
            return (double x, double y) =>
            {
                workParameter.Setup(x, y);
                T result;
                try
                {
                    var wrapper = _CachedFunction(workParameter);
                    result = getPayload(wrapper);
                }
                catch (Exception)
                {
                    result = nan;
                }
                return result;
            };
        }

        /// <summary>
        /// Reads the boolean payload through FirstKnown with false as its argument, and yields
        /// false when evaluation throws.
        /// </summary>
        public Func<double, double, bool> BoolFunction(IGetWindowModel store, XYEvaluationParameter xyParam)
            => GenericBivarFunction(store, xyParam, w => w.BoolPayload.FirstKnown(false), false);

        public Func<double, double, double> BivarFunction(IGetWindowModel getStore, XYEvaluationParameter xyParam)
            => GenericBivarFunction(getStore, xyParam, w => w.DoublePayload, double.NaN);

        #endregion


        /// <summary>
        /// The clear strategy depends on the type: two-sided types use the relation strategy and
        /// all others the default one. IsOn and the variable names are left as they are.
        /// </summary>
        public void Reset()
        {
            var expression = Expression;
            ClearStrategy clearStrategy = this.GetClearStrategy();
            clearStrategy.ClearExpression(expression);

            GraphDrawingWidthMultiplier = 1f;
        }


        /// <summary>
        /// FullDisplayNameWithValue can throw on an incomplete expression, so every failure is
        /// reported with a fixed string.
        /// </summary>
        public override string ToDebugString()
        {
            try
            {
                return this.FullDisplayNameWithValue();
            }
            catch
            {
                return "Incomplete equation";
            }
        }

        public override int NVariables => VariableNames.Count;
    }
}
