/*
 * Implements Newtonsoft's IValueProvider so that a TokenExpression member is read and written as
 * its string encoding. GetValue runs the expression through the configured string handling and
 * then through an EncodingVisitor that uses the configured attribute handling. SetValue decodes
 * the incoming string and makes the target TokenExpression become a clone of the result in place.
 * Both settings are mutable properties, so a change affects every later call on the same instance.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.StringStrategies;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Newtonsoft.Json.Serialization;

namespace Zenmerio.Calculator.Core.Json {
    internal class ExpressionValueProvider : IValueProvider {
        public ExpressionStringHandling StringHandling { get; set; }
        public EncodingAttributeHandling AttributeHandling { get; set; }
        public ExpressionValueProvider
            (EncodingAttributeHandling attributeHandling,
            ExpressionStringHandling stringHandling
            ) {
            AttributeHandling = attributeHandling;
            StringHandling = stringHandling;
        }
        public string GetEncoding(TokenExpression expression) {
            var stringHandling = StringHandling;
            // The increment and the decrement are paired through try/finally, so the count is
            // restored even when HandleStrings throws.
            CommonDebug.IncrementBreakCount();
            var resolvedStrings = expression;
            // There is no catch here, so a failure in HandleStrings still reaches the caller once
            // the finally block has run.
            try {
                resolvedStrings = stringHandling.HandleStrings(expression);
            }
            finally {
                CommonDebug.DecrementBreakCount();
            }
            var encodingVisitor = new EncodingVisitor(AttributeHandling);
            encodingVisitor.Visit(resolvedStrings, true);
            var result = encodingVisitor.GetResult();
            return result;
        }
        public void SetValue(object target, object value) {
            // The as-casts turn a target that is not a TokenExpression, or a value that is not a
            // string, into null before the check.
            var texp = target as TokenExpression;
            var str = value as string;
            if (CommonDebug.ReturningNullCheck(texp, str)) {
                var expression = TokenExpression.Decode(str);
                // The target is changed in place rather than replaced, so any object already
                // holding a reference to it sees the decoded expression.
                texp.BecomeClone(expression, false, true);
            }
        }
        public object GetValue(object target) {
            // A target that is not a TokenExpression becomes null here and is passed on to
            // GetEncoding as null.
            var texp = target as TokenExpression;
            var result = GetEncoding(texp);
            return result;
        }
    }

}
