/*
 * Provides preset ExpressionValueProvider instances, each pairing an attribute handling with a
 * string handling. TypicalExpression and AllAttributes use TryLex. AttributeIgnoring, Wrapper and
 * PreserveStrings leave strings unchanged.
 */
using Zenmerio.Calculator.Core.StringStrategies;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Maths.ScaleAdjustment;

namespace Zenmerio.Calculator.Core.Json { 
    internal static class ExpressionValueProviders {
        /// <summary>
        /// Stats is computed on every read, so it always returns whatever PreserveStrings holds at
        /// that moment.
        /// </summary>
        public static ExpressionValueProvider Stats => PreserveStrings;
        public static ExpressionValueProvider TypicalExpression { get; }
            = new ExpressionValueProvider(EncodingAttributeHandlings.TypicalExpression, ExpressionStringHandlings.TryLex);
        public static ExpressionValueProvider AllAttributes { get; }
            = new ExpressionValueProvider(EncodingAttributeHandlings.All, ExpressionStringHandlings.TryLex);
        public static ExpressionValueProvider AttributeIgnoring { get; }
            = new ExpressionValueProvider(EncodingAttributeHandlings.None, ExpressionStringHandlings.None);
        public static ExpressionValueProvider Wrapper { get; }
            = new ExpressionValueProvider(EncodingAttributeHandlings.Wrapper, ExpressionStringHandlings.None);
        /// <summary>
        /// Unlike the get-only properties, this is a public assignable field, and reassigning it
        /// also changes what Stats returns. All of these instances are shared and their properties
        /// are settable, so changing one of them affects every caller.
        /// </summary>
        public static ExpressionValueProvider PreserveStrings = new ExpressionValueProvider(EncodingAttributeHandlings.TypicalExpression, ExpressionStringHandlings.None);
    }
}
