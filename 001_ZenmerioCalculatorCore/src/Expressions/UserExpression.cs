/*
 * Wraps a named TokenExpression, turns it into an evaluation function, caches that function and
 * guards it against cyclic definitions. WrapperFunction first calls Invalidate, which rebuilds the
 * cache only when UserExpressionEvaluator.ShouldInvalidate agrees. It then returns a delegate that
 * marks this expression as visited on the evaluation parameter, runs the cached function and
 * unmarks it. A missing cache yields the lazily built error wrapper. JSON input can carry the
 * expression under either of two keys, but output only ever uses "Expression".
 */
namespace Zenmerio.Calculator.Core.Expressions
{
    using Zenmerio.Calculator.Core.Expressions.Parser;
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;
    using Zenmerio.Calculator.Core.Expressions.User;
    using Zenmerio.Common;
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// Adds user-defined function capabilities.
    /// Owns a TokenExpression.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, IsReference = false, ItemReferenceLoopHandling = ReferenceLoopHandling.Serialize, ItemTypeNameHandling = TypeNameHandling.Auto)]
    public class UserExpression : ICopyText, IDebugString
    {
        /// <summary>
        /// Built on first access from NVariables and DisplayNameResolved and then kept, so later
        /// changes to either do not alter the message.
        /// </summary>
        private IWrapper _ErrorWrapper;
        /// <summary>
        /// Null until a successful build, or after a build threw; the evaluation delegate then
        /// returns ErrorWrapper.
        /// </summary>
        protected Func<IEvaluationParameter, IWrapper> _CachedFunction { get; set; }
        /// <summary>
        /// Read only through Expression, which creates an empty expression on demand, so callers
        /// never see null.
        /// </summary>
        private TokenExpression _Expression { get; set; }
        public string DefaultDisplayName
        {
            get; set;
        }
        /// <summary>
        /// The given expression is copied into the existing one with BecomeClone, so references to
        /// Expression stay valid; passing null keeps the current content.
        /// </summary>
        public void SetupExpression(string defaultDisplayName, TokenExpression expression = null)
        {
            DefaultDisplayName = defaultDisplayName;
            if (expression != null)
            {
                Expression.BecomeClone(expression);
            }
        }

        #region Copy text

        public string CopyText()
        {
            return Expression.GetDisplayStringWithOptionalWM(null);
        }
        #endregion

        #region Main read-only properties:
        public virtual string DisplayNameResolved => DefaultDisplayName;

        public virtual TokenExpression ExpressionForEvaluation() => Expression;

        /// <summary>
        /// Returns the display string of the expression without its top-level attributes,
        /// unless the attribute string marks a mystery function, in which case that is shown instead.
        /// </summary>
        /// <returns>The expression display string non editing.</returns>
        public string GetExpressionDisplayStringNonEditing()
        {
            var result = Expression.GetDisplayStringWithoutTopLevelAttributes();

            var attributeString = Expression.AttributeDisplayString;
            // For a mystery-function attribute the attribute string replaces the expression text
            // entirely, hiding the body.
            if (GuessMyFunctionGameStatics.IsMysteryFunctionString(attributeString))
            {
                result = attributeString;
            }
            return result;
        }

        /// <summary>
        /// Builds the function that evaluates this expression against the given store.
        /// </summary>
        /// <returns>The wrapper function.</returns>
        public Func<IEvaluationParameter, IWrapper> CreateExpressionForEvaluation(IGetWindowModel getStore)
        {
            TokenExpression expression = ExpressionForEvaluation();
            NullEvaluationStrategy nvs;
            // A constant (zero variables) evaluates a null expression with ZeroFunction; a
            // function with variables treats it as undefined.
            if (NVariables == 0) nvs = NullEvaluationStrategies.ZeroFunction;
            else nvs = NullEvaluationStrategies.Undefined;
            var context = new EvaluationContext(getStore, nvs, StringLexFailureHandlings.ParseError, NumericalWrapperStrategies.DoubleAndComplex, false, null);
            return ExpressionEvaluator.EvaluateFunctionExpressionGeneric(expression, context, ExpressionStringHandlings.TryLex);
        }

        protected void Invalidate(IGetWindowModel getStore)
        {
            // The build can throw; clearing the cache then makes later calls return ErrorWrapper
            // instead of a stale function.
            if (UserExpressionEvaluator.ShouldInvalidate(this))
            {
                try
                {
                    _CachedFunction = CreateExpressionForEvaluation(getStore);
                }
                catch (Exception)
                {
                    _CachedFunction = null;
                }
            }
        }

        #region Serialization
        /// <summary>
        /// Always false, so the "_Expression" key is read from JSON but never written back.
        /// </summary>
        public bool ShouldSerialize_ExpressionStalkerProperty()
        {
            return false;
        }

        [JsonProperty("_Expression")]
        private TokenExpression _ExpressionStalkerProperty
        {
            get
            {
                return _Expression;
            }
            set
            {
                // Null or empty values are ignored, so an empty "_Expression" entry cannot
                // overwrite content read from "Expression".
                if (value != null && !value.IsEmpty)
                {
                    _Expression = value;
                }
            }
        }

        public bool ShouldSerialize_Expression()
        {
            // An empty expression is left out of the output; the getter guarantees Expression is
            // not null here.
            return !Expression.IsEmpty;
        }

        /// <summary>
        /// With Replace, Json.NET creates a new TokenExpression and assigns it through the private
        /// setter instead of filling the existing instance.
        /// </summary>
        [JsonProperty("Expression", ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public TokenExpression Expression
        {
            get
            {
                if (_Expression == null)
                {
                    _Expression = new TokenExpression();
                }
                return _Expression;
            }

            private set
            {
                _Expression = value;
            }
        }
        #endregion
        #endregion

        #region Constructors
        [JsonConstructor]
        public UserExpression()
        {

        }
        public UserExpression(string displayName)
            : this(displayName, TokenExpressions.EmptyExpression())
        {

        }

        /// <summary>
        /// A null expression is allowed; the Expression getter later replaces it with an empty one.
        /// </summary>
        public UserExpression(string displayName, TokenExpression expression)
        {
            DefaultDisplayName = displayName;
            Expression = expression;
        }

        public IWrapper ErrorWrapper
        {
            get
            {
                if (_ErrorWrapper == null)
                {
                    bool isValue = NVariables == 0;
                    string message = ErrorMessages.UndefinedFunctionOrConstant(DisplayNameResolved, isValue);
                    _ErrorWrapper = new ErrorWrapper(message);
                }
                return _ErrorWrapper;
            }
        }
        #endregion

        #region Visitors
        public virtual bool IsMysteryFunction()
        {
            return false;
        }
        /// <summary>
        /// Add succeeds only the first time this expression is entered for the parameter; a repeat
        /// means a cycle, except for mystery functions, which are always admitted.
        /// </summary>
        public bool Enter(IEvaluationParameter parameter)
        {
            if (parameter.VisitedExpressions.Add(this))
            {
                return true;
            }
            if (IsMysteryFunction())
            {
                return true;
            }
            return false;
        }

        public void Exit(IEvaluationParameter parameter)
        {
            // Mystery functions stay in the visited set after exit; Enter admits them anyway.
            if (!IsMysteryFunction())
            {
                parameter.VisitedExpressions.Remove(this);
            }
        }

        public Func<IEvaluationParameter, IWrapper> WrapperFunction(IGetWindowModel store)
        {
            Invalidate(store);
            // The lambda reads the field at each call, so it checks and calls the function as
            // rebuilt since.
            Func<IEvaluationParameter, IWrapper> result;
            // Without a store the delegate never evaluates and always reports that the function is
            // not bound.
            if (store == null)
            {
                result = new Func<IEvaluationParameter, IWrapper>(parameter => ErrorWrappers.UserFunctionNotBoundToStore);
            }
            else
            {
                result = new Func<IEvaluationParameter, IWrapper>(parameter =>
                {
                    IWrapper toReturn;
                    if (Enter(parameter))
                    {
                        // Read once so that the null check and the call use the same delegate.
                        var current = _CachedFunction;
                        if (current == null)
                        {
                            toReturn = ErrorWrapper;
                        }
                        else
                        {
                            toReturn = current(parameter);
                        }
                        // Exit runs only on the path where Enter succeeded, so each added entry is
                        // removed once.
                        Exit(parameter);
                    }
                    else
                    {
                        toReturn = ErrorWrappers.CyclicFunctionDefinitions;
                    }
                    return toReturn;
                });

            }
            return result;
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// Zero marks a constant; this choice drives the null-evaluation strategy and the wording
        /// of the error message.
        /// </summary>
        public virtual int NVariables => 0;
        #endregion

        public virtual string ToDebugString()
        {
            return ToString();
        }

        public override string ToString()
        {
            // For example "<debug name> f=<encoding>", where f is the default display name.
            return $"{AnyType.DebugName(this, false)} {DefaultDisplayName}={Expression.Encoding}";
        }
    }
}
