/*
 * Holds the shared converter instances and the converter lists handed to a Newtonsoft serializer.
 * The serialization list builds a new TokenExpressionConverter on each call, so expression output
 * follows the given provider's string and attribute handling. The deserialization lists reuse the
 * same static instances, and the older list leaves out the history-entry converter.
 */
using System.Collections.Generic;
using Zenmerio.Common;
using Newtonsoft.Json;
using Zenmerio.Calculator.Core.Contexts.Calculator;

namespace Zenmerio.Calculator.Core.Json {
    internal static class CalculatorJsonConverters {
        public static CalculatorHistoryEntryConverter CalculatorHistoryEntry { get; } = new CalculatorHistoryEntryConverter();
        public static TokenExpressionDeserializationConverter TokenExpressionDeserialization { get; } = new TokenExpressionDeserializationConverter();
        /// <summary>
        /// The provider's two settings are copied when the converter is created, so later changes
        /// to that provider do not reach the converter.
        /// </summary>
        public static TokenExpressionConverter TokenExpression(ExpressionValueProvider innerProvider) =>
            new TokenExpressionConverter(innerProvider.StringHandling, innerProvider.AttributeHandling);
        public static List<JsonConverter> ExpressionObjectSerialization(ExpressionValueProvider expressionProvider) {
            var result = new List<JsonConverter> { CalculatorHistoryEntry, TokenExpression(expressionProvider) };
            return result;
        }
        public static List<JsonConverter> ExpressionObjectDeserialization { get; } = new List<JsonConverter> {
                    TokenExpressionDeserialization,
                    WrapperConverter.Instance,
                    CalculatorHistoryEntry
                 };
        public static List<JsonConverter> OldExpressionObjectDeserialization { get; } = new List<JsonConverter> { TokenExpressionDeserialization, WrapperConverter.Instance };
    }
}
