/*
 * Converts calculator history entries, each a pair of an expression and its answer, to and from
 * JSON. Reading JSON goes through Create, which takes the input and output tokens from a JObject
 * under either the current or the older key names and decodes each one. Writing goes through
 * ConvertToDictionary, which emits only the current keys, each holding a string encoding.
 * ConvertFromDictionary is the dictionary-based reading path and accepts the older keys as well.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zenmerio.Calculator.Core.Contexts.Calculator;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Newtonsoft.Json.Linq;

namespace Zenmerio.Calculator.Core.Json {
    internal class CalculatorHistoryEntryConverter : TwoWayJsonConverterNonPopulating<CalculatorHistoryEntry> {
        public const string InputKey = "Input";
        /// <summary>
        /// Older key names for the input and output. They are only read as fallbacks and never
        /// written.
        /// </summary>
        public const string OldInputKey = "Expression";
        public const string OutputKey = "Output";
        public const string OldOutputKey = "Answer";
        public CalculatorHistoryEntryConverter() : base(ExpressionAttributeConverters.HistoryEntry) { }
        protected internal override CalculatorHistoryEntry Create(Type objectType, JObject jObject) {
            // Both names are passed so that entries stored under either the current or the older
            // key can be read.
            var x = jObject.FirstValue(InputKey, OldInputKey);
            var y = jObject.FirstValue(OutputKey, OldOutputKey);
            CalculatorHistoryEntry result = null;
            // When this check fails, Create returns null instead of an entry.
            if (CommonDebug.ReturningNullCheck(x, y)) {
                var p = TokenExpressionDeserializationConverter.FromJToken(x);
                var a = WrapperConverter.FromJToken(y);
                result = new CalculatorHistoryEntry(p, a);
            }
            else
                return null;
            return result;
        }
        public override Dictionary<string, object> ConvertToDictionary(CalculatorHistoryEntry t) {
            var expression = t.Expression;
            var a = t.Answer;
            var str1 = expression.Encoding;
            // The answer is encoded with every attribute. The expression uses its own Encoding
            // property.
            var str2 = a.GetLocalEncoding(EncodingAttributeHandlings.All);
            return new Dictionary<string, object> { { InputKey, str1 }, { OutputKey, str2 } };
        }
        public override CalculatorHistoryEntry ConvertFromDictionary(Dictionary<string, object> dict) {
            // The ?? falls back to the older key when the current key is missing or maps to null.
            var inputObj = dict.GetValueOrDefault(InputKey) ?? dict.GetValueOrDefault(OldInputKey);
            var answerObj = dict.GetValueOrDefault(OutputKey) ?? dict.GetValueOrDefault(OldOutputKey);
            var inputStr = AnyType.Cast<object, string>(inputObj);
            var answerStr = AnyType.Cast<object, string>(answerObj);
            var expression = TokenExpression.Decode(inputStr);
            var answer = IWrapperAdditions.Decode(answerStr);
            var entry = new CalculatorHistoryEntry(expression, answer);
            _ = entry.IsValid();
            return entry;
        }
    }
}
