/*
 * Serves as the Newtonsoft converter for IWrapper. Reading deserializes a TokenExpression with the
 * same serializer and then turns it into a wrapper. Writing throws a BreakingException, so
 * wrappers have to be written some other way. The static helpers do the same conversion from
 * JTokens already loaded and are used by the history-entry converter.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Debugging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
namespace Zenmerio.Calculator.Core.Json {
    internal class WrapperConverter : JsonConverter {
        public static WrapperConverter Instance { get; } = new WrapperConverter();
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            throw new BreakingException();
        }
        public static IWrapper FromJToken(JToken j) => TokenExpressionDeserializationConverter.FromJToken(j).FromWrapperTokenExpression();
        public static IWrapper CreateWrapper(JObject j) => TokenExpressionDeserializationConverter.FromJObject(j).FromWrapperTokenExpression();
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            // This relies on a TokenExpression converter being in the serializer's list, as in
            // ExpressionObjectDeserialization, to read the token.
            var tte = serializer.Deserialize<TokenExpression>(reader);
            return tte.FromWrapperTokenExpression();
        }
        public override bool CanConvert(Type objectType) => typeof(IWrapper).IsAssignableFrom(objectType);
    }
}
