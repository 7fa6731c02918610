/*
 * Composite Simpson's rule over a user expression. Each requested piece is split into two steps,
 * so the step is halved and 2n+1 points are sampled with weights 1/3, 4/3, 2/3, …, 4/3, 1/3;
 * multiplied by the step h these give h/3·(1, 4, 2, …, 4, 1).
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Maths;

namespace Zenmerio.Calculator.Core.Functions.Visiting {

    internal class UserEquationSimpsonSum : UserExpressionNumericalIntegral {

        public UserEquationSimpsonSum(UserExpressionInvokablePackage equationName)
            : base(equationName) { }

        public static UserEquationSimpsonSum FromName(string expressionName) {
            var package = UserExpressionInvokablePackages.PackageNamed(expressionName);
            UserEquationSimpsonSum ret = null;
            if (package != null) {
                ret = new UserEquationSimpsonSum(package);
            }

            return ret;
        }

        public override int MinimumNumberOfArguments => 3;

        public override Complex PointDelta(Complex overallDelta, int nPieces) {
            // For 0 to 2 in 1 piece, h = (2 − 0)/1/2 = 1 and the points are 0, 1 and 2.
            return base.PointDelta(overallDelta, nPieces) / 2;
        }

        public override string FunctionName {
            get {
                var name = Expression.DefaultDisplayName;
                return $"Simpson sum of {name}";
            }
        }

        public override string GetParserName()
            => "Simpson" + (Expression.DefaultDisplayName);

        public override int nPoints(int nPieces) => nPieces * 2 + 1;

        /// <summary>
        /// nPoints is odd here, so the last index is even; among interior points odd indices get
        /// 4/3 and even ones 2/3.
        /// </summary>
        public override double Coefficient(int iPoint, int nPoints) {
            if ((iPoint == 0) || (iPoint == nPoints - 1)) {
                return 1.0 / 3;
            } else if (iPoint % 2 == 0) {
                return 2.0 / 3;
            } else {
                return 4.0 / 3;
            }
        }

    }

}
