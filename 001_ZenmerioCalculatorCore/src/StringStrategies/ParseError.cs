/*
 * Rejects any expression that contains a string token. The first such token makes it return a new
 * parse-error expression, and otherwise the input comes back unchanged. The info text is empty in
 * both cases.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.StringStrategies {
    internal class ParseError : ExpressionStringHandling {
        public ParseError() { }
        public override TokenExpression HandleStrings(TokenExpression expression, out string infoForHumans) {
            infoForHumans = "";
            foreach(var x in expression){
                if (x.IsString()){
                    // The loop stops at the first string token found, so the tokens after it are
                    // never checked.
                    return TokenExpressions.ParseError();
                }
            }
            return expression;
        }
    }
}
