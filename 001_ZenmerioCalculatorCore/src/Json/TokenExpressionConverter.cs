/*
 * Adds writing to the TokenExpression reading converter: each expression is written as one JSON
 * string value. The configured string handling runs first, and an EncodingVisitor with the
 * configured attribute handling then encodes the result. Reading is inherited unchanged.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.StringStrategies;
using Zenmerio.Common;
using Newtonsoft.Json;

namespace Zenmerio.Calculator.Core.Json {
    internal class TokenExpressionConverter : TokenExpressionDeserializationConverter {
        public ExpressionStringHandling StringHandling { get; set; }
        public EncodingAttributeHandling AttributeHandling { get; set; }
        public TokenExpressionConverter(ExpressionStringHandling stringHandling, EncodingAttributeHandling attributeHandling) {
            StringHandling = stringHandling;
            AttributeHandling = attributeHandling;
        }
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            // A value that is not a TokenExpression becomes null here and is passed to
            // HandleStrings as null.
            var expression = value as TokenExpression;
            // The handled expression, not the original, is what gets encoded. With the ParseError
            // handling, for example, any string token replaces the whole expression with a
            // parse-error expression.
            var stringOverride = StringHandling.HandleStrings(expression);
            var encodingVisitor = new EncodingVisitor(AttributeHandling);
            encodingVisitor.Visit(stringOverride, true);
            var encoding = encodingVisitor.GetResult();
            writer.WriteValue(encoding);
        }
    }
}
