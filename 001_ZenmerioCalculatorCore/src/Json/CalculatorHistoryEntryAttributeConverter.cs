/*
 * Converts calculator history entries to and from attribute trees. ToAttribute writes the
 * expression under "Input" and the answer under "Output"; Visit reads them back, also passing
 * "Expression" and "Answer" to FirstValue as alternative names, and rebuilds the entry.
 */
using Zenmerio.Calculator.Core.Contexts.Calculator;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Json {
    internal class CalculatorHistoryEntryAttributeConverter : AttributeConverter<CalculatorHistoryEntry> {
        public override CalculatorHistoryEntry Visit(DictionaryAttribute attribute) {
            var expressionAttr = attribute.FirstValue("Input", "Expression");
            var answerAttr = attribute.FirstValue("Output", "Answer");
            // The shared converter instances are used for both fields.
            var expressionConverter = ExpressionAttributeConverters.TokenExpression;
            var answerConverter = ExpressionAttributeConverters.Wrapper;

            var expression = expressionAttr.Accept(expressionConverter);
            var answerWrapper = answerAttr.Accept(answerConverter);
            var outputForm = ((IAttributeCollection)answerWrapper).OutputForm;
            IWrapper answer;

            answer = answerWrapper;
            // When the stored answer has an output form that is a wrapper function, that function
            // is applied to the answer with a null evaluation parameter, so the entry holds the
            // answer in that form rather than the raw value.
            if (outputForm != null) {
                var function = outputForm as IWrapperFunction;
                if (AnyType.ReturningNullCheck(function)) {
                    answer = function.F1(null, answer);
                }
            }

            return new CalculatorHistoryEntry(expression, answer);
        }

        public override GenericAttribute ToAttribute(CalculatorHistoryEntry t) {
            var expressionAttr = ExpressionAttributeConverters.TokenExpression.ToAttribute(t.Expression);
            var expressionWrapper = t.Answer;
            var answerAttr = ExpressionAttributeConverters.Wrapper.ToAttribute(expressionWrapper);

            var ret = new DictionaryAttribute {
                ["Input"] = expressionAttr,
                ["Output"] = answerAttr
            };

            return ret;
        }

    }
}
