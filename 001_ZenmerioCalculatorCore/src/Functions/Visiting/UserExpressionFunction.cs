/*
 * Plain user-defined function called with zero or one argument. Both paths go through Evaluate,
 * which puts the argument into the shared evaluation parameter and runs the expression compiled
 * for this function; the outcome is then handed to _CloneResult and the value returned is what
 * GetResult reports.
 */
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Functions.Visiting {

    internal class UserExpressionFunction : GenericUserExpressionFunction {

        private IWrapper _ErrorWrapper;

        public UserExpressionFunction(UserExpression expression)
            : base(expression) { }

        public override string GetParserName() {
            var ret = InvokablePackage.ParserName;
            return ret;
        }

        public UserExpressionFunction(UserExpressionInvokablePackage package)
            : base(package) { }

        public static UserExpressionFunction MysteryFunction() {
            return new UserExpressionFunction(UserExpressionInvokablePackages.MysteryPackage());
        }

        /// <summary>
        /// Decided only from the package name, not from the expression.
        /// </summary>
        public bool IsMysteryFunction() =>
            InvokablePackage.Name.ContainsIgnoreSpaces("Mystery function", true, false);

        public override string FunctionName => Expression.DefaultDisplayName;

        /// <summary>
        /// Built on first use and kept for later calls; a missing expression gets its own message,
        /// otherwise the expression's own error wrapper is reused.
        /// </summary>
        private IWrapper ErrorWrapper {
            get {
                if (_ErrorWrapper == null) {
                    var expression = Expression;
                    if (expression == null) {
                        var message = "You've found a bug as there is no expression!  Please report it.";
                        _ErrorWrapper = new ErrorWrapper(message);
                    } else {
                        _ErrorWrapper = expression.ErrorWrapper;
                    }
                }
                return _ErrorWrapper;
            }
        }

        private IWrapper Evaluate(IEvaluationParameter externalParameter, IWrapper value) {
            var evaluateHere = EvaluationParameter;
            evaluateHere.VisitedExpressions = externalParameter.VisitedExpressions;
            evaluateHere.Value = value;

            var function = Expression.WrapperFunction(this);

            // A null compiled function yields the error wrapper instead of a result.
            var ret = function == null ? ErrorWrapper : function(evaluateHere);

            return ret;
        }

        #region IWrapperFunction

        public override IWrapper F0(IEvaluationParameter parameter) {
            // With no argument the parameter's Value is the error wrapper, so the value handed to
            // the expression is an error rather than a number.
            var valueHere = ErrorWrapper;
            var retHere = Evaluate(parameter, valueHere);
            WrapperFunctionAdditions._CloneResult(this, retHere);

            return GetResult();
        }

        public override IWrapper F1(IEvaluationParameter parameter, IWrapper x) {
            var retHere = Evaluate(parameter, x);
            WrapperFunctionAdditions._CloneResult(this, retHere);

            return GetResult();
        }

        #endregion
    }

}
