/*
 * Reads a TokenExpression from JSON in two forms: a bare encoding string, or an object whose
 * "Encoding" property holds that string. Its static helpers are also used by the wrapper and
 * history-entry converters. FromEncoding logs and ignores decode failures and returns null.
 * FromJObject lets failures from Decode reach the caller, and ReadJson in the base class wraps
 * them in a JsonSerializationException. Writing is supplied by the TokenExpressionConverter
 * subclass.
 */
using System;
using System.Text;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenmerio.Calculator.Core.Json {
    internal class TokenExpressionDeserializationConverter : JsonCreationConverterNonPopulating<TokenExpression> {
        public TokenExpressionDeserializationConverter() : base(ExpressionAttributeConverters.TokenExpression) { }
        public static void Handle(Exception e) => e.LogAndIgnore();
        public static TokenExpression FromEncoding(string encoding) {
            TokenExpression result = null;
            // A null encoding returns null without calling Decode.
            if (encoding != null) {
                try {
                    result = TokenExpression.Decode(encoding);
                }
                catch (Exception e) {
                    // The exception is logged and dropped, so the caller receives null.
                    Handle(e);
                }
            }
            return result;
        }
        public static TokenExpression FromJToken(JToken token) {
            TokenExpression result = null;
            // An object is read through its Encoding property and a string token is decoded
            // directly. Every other token type returns null.
            if (token is JObject jObject) {
                result = FromJObject(token as JObject);
            }
            else if (token.Type == JTokenType.String) {
                result = FromEncoding(token.ToString());
            }
            return result;
        }
        public static TokenExpression FromJObject(JObject jObject) {
            // nameof gives "Encoding", the same key that the attribute converter reads from
            // dictionaries.
            var key = nameof(TokenExpression.Encoding);
            var encoding = jObject.GetStringValue(key);
            if (encoding == null && jObject.Type == JTokenType.String) {
                encoding = jObject.ToString();
            }
            return TokenExpression.Decode(encoding);
        }
        protected override internal TokenExpression Create(Type objectType, JObject jObject) {
            return FromJObject(jObject);
        }
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {

        }
    }
}
