/*
 * Identity string handling: returns the same expression unchanged, with empty info text.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.StringStrategies {
    internal class None : ExpressionStringHandling {
        public None() { }
        public override TokenExpression HandleStrings(TokenExpression expression, out string infoForHumans) {
            infoForHumans = "";
            return expression;
        }
    }
}
