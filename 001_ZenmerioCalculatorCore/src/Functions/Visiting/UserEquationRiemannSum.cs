/*
 * Left-endpoint Riemann sum over a user expression: one sample per piece, each weighted 1,
 * starting at the lower bound and stepping by (end − start)/pieces. For 0 to 1 in 4 pieces the
 * samples are 0, 0.25, 0.5 and 0.75, each multiplied by 0.25; the upper bound itself is not
 * sampled.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Maths;

namespace Zenmerio.Calculator.Core.Functions.Visiting {

    internal class UserEquationRiemannSum : UserExpressionNumericalIntegral {

        public UserEquationRiemannSum(UserExpressionInvokablePackage equationName)
            : base(equationName) { }

        public static UserEquationRiemannSum FromName(string expressionName) {
            var package = UserExpressionInvokablePackages.PackageNamed(expressionName);
            UserEquationRiemannSum ret = null;
            if (package != null) {
                ret = new UserEquationRiemannSum(package);
            }

            return ret;
        }

        /// <summary>
        /// Start, end and number of pieces, as read by the base F3.
        /// </summary>
        public override int MinimumNumberOfArguments => 3;

        public override string FunctionName {
            get {
                var name = Expression.DefaultDisplayName;
                return $"Riemann Sum of {name}";
            }
        }

        public override string GetParserName()
            => "Riemann" + (Expression.DefaultDisplayName);

        public override int nPoints(int nPieces) => nPieces;

        public override double Coefficient(int iPoint, int nPoints) => 1;

    }

}
