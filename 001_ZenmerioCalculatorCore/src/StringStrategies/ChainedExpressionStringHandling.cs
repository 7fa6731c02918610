/*
 * Runs two string handlings in sequence, passing First's output expression to Second. The
 * human-readable info reports First's message when it is non-empty, and otherwise Second's.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.StringStrategies {
    internal class ChainedExpressionStringHandling : ExpressionStringHandling {
        public ExpressionStringHandling First { get; set; }
        public ExpressionStringHandling Second { get; set; }
        public ChainedExpressionStringHandling(ExpressionStringHandling first, ExpressionStringHandling second) {
            First = first;
            Second = second;
        }
        public override TokenExpression HandleStrings(TokenExpression expression, out string infoForHumans) {
            var first = this.First;
            var second = this.Second;
            var p1 = first.HandleStrings(expression, out var i1);
            var p2 = second.HandleStrings(p1, out var i2);
            // For example, an empty i1 and an i2 of "x" give "x", while a non-empty i1 is reported
            // even when i2 is also set.
            infoForHumans = StringAdditions.FirstNonempty(i1, i2);
            return p2;
        }
    }
}
