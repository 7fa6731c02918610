/*
 * Maps attributes to TokenExpression. A string attribute is decoded directly, a dictionary is read
 * through its "Encoding" entry, and arrays or other generic attributes give null. Writing always
 * produces a string attribute that holds the expression's Encoding.
 */
using System.Collections.Generic;
using System.Text;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Json {
    internal class TokenExpressionAttributeConverter : AttributeConverter<TokenExpression> {
        public TokenExpressionAttributeConverter() { }
        public override TokenExpression Visit(StringAttribute attribute) {
            return TokenExpression.Decode(attribute.Payload);
        }
        public override TokenExpression VisitGeneric(GenericAttribute attribute) {
            return null;
        }
        public override TokenExpression Visit(DictionaryAttribute attribute) {
            // The Encoding entry is dispatched back through this converter, so a string entry is
            // decoded and a nested dictionary is searched again in the same way.
            return attribute.GetValueOrDefault("Encoding").Accept(this);
        }
        public override TokenExpression Visit(ArrayAttribute attribute) {
            return null;
        }

        public StringAttribute ToStringAttribute(TokenExpression t) {
            return new StringAttribute(t.Encoding, false);
        }
        public override GenericAttribute ToAttribute(TokenExpression t) {
            return ToStringAttribute(t);
        }
    }
}
