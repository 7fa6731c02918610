/*
 * Composite trapezoid rule over a user expression: n pieces give n+1 equally spaced points from
 * start to end, with both end points weighted 1/2 and the rest 1, each times the step (end −
 * start)/n. For 0 to 2 in 2 pieces the step is 1 and the result is f(0)/2 + f(1) + f(2)/2.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class UserEquationTrapezoidSum : UserExpressionNumericalIntegral {
        public UserEquationTrapezoidSum(UserExpressionInvokablePackage equationName)
            : base(equationName) { }

        public static UserEquationTrapezoidSum FromName(string expressionName) {
            var package = UserExpressionInvokablePackages.PackageNamed(expressionName);
            UserEquationTrapezoidSum ret = null;
            if (package != null) {
                ret = new UserEquationTrapezoidSum(package);
            }

            return ret;
        }

        /// <summary>
        /// Start, end and number of pieces.
        /// </summary>
        public override int MinimumNumberOfArguments => 3;

        public override string FunctionName {
            get {
                var name = Expression.DefaultDisplayName;
                return $"Trapezoid sum of {name}";
            }
        }

        public override string GetParserName()
            => "Trapezoid" + (Expression.DefaultDisplayName);

        public override int nPoints(int nPieces) => nPieces + 1;

        public override double Coefficient(int iPoint, int nPoints) {
            if ((iPoint == 0) || (iPoint == nPoints - 1)) {
                return .5;
            } else {
                return 1;
            }
        }
    }
}
