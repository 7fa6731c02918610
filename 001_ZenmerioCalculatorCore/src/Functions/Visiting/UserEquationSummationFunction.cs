/*
 * Sums a user expression over a range of arguments given by two bounds. The value starts at the
 * first bound and goes up by 1 while it does not exceed the second, feeding each value to the
 * compiled expression through the shared evaluation parameter and adding the complex results.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Functions.Visiting {

    internal class UserEquationSummationFunction : GenericUserExpressionFunction {

        #region Constructors

        public UserEquationSummationFunction(UserExpressionInvokablePackage equationName)
            : base(equationName) { }

        public static UserEquationSummationFunction FromName(string expressionName) {
            var package = UserExpressionInvokablePackages.PackageNamed(expressionName);
            UserEquationSummationFunction ret = null;
            if (package != null) {
                ret = new UserEquationSummationFunction(package);
            }

            return ret;
        }

        public UserEquationSummationFunction(Expressions.User.UserEquation equation)
            : base(equation) { }

        #endregion

        #region IWrapperFunction

        public override IWrapper F2(IEvaluationParameter parameter, IWrapper xWrapper, IWrapper yWrapper) {
            var xD = xWrapper.DoublePayload;
            var yD = yWrapper.DoublePayload;
            // Both bounds must be finite; they need not be integers. Example: 1 to 3 sums
            // f(1)+f(2)+f(3), 1.5 to 3 sums f(1.5)+f(2.5), and 3 to 1 sums nothing and returns 0.
            if (xD.IsFinite() && yD.IsFinite()) {
                Complex ret = 0;
                var function = Expression.WrapperFunction(this);
                if (function == null) {
                    return Expression.ErrorWrapper;
                }
                var evaluateHere = EvaluationParameter;
                // Carries the caller's visited-expression set into the nested evaluation.
                evaluateHere.VisitedExpressions = parameter.VisitedExpressions;

                for (var i = xD; i <= yD; i++) {
                    evaluateHere.Setup(i);

                    var summandWrapper = function(evaluateHere);
                    // The first failing term ends the sum and its error is returned as is.
                    if (summandWrapper is ErrorWrapper error) {
                        return error;
                    }

                    ret = ret + summandWrapper.ComplexPayload;
                }

                return Wrapper.From(ret, (Wrapper)null);
            } else {
                return new ErrorWrapper("Invalid summation bounds");
            }
        }

        public override int MinimumNumberOfArguments => 2;

        public override string FunctionName => "Sum of " + Expression.DefaultDisplayName;

        public override string GetParserName() => "Sum" + this.InvokablePackage.Name;

        #endregion
    }

}
