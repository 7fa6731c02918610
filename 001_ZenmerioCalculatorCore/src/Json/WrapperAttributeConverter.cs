/*
 * Converts IWrapper values to and from attributes by going through the TokenExpression attribute
 * converter: a wrapper becomes a token expression and then an attribute, and reading runs the same
 * steps in reverse.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Json {
    internal class WrapperAttributeConverter : ComposingAttributeConverter<IWrapper, TokenExpression> {
        public WrapperAttributeConverter() : base(ExpressionAttributeConverters.TokenExpression) {
        }
        public override IWrapper FromMid(TokenExpression te) => te.FromWrapperTokenExpression();
        public override TokenExpression ToMid(IWrapper t) => t.ToTokenExpression();
    }
}
