/*
 * Central access to the attribute converters. The user equation and user expression converters are
 * created new on every call, while the token expression, wrapper and history entry converters are
 * single instances created once and shared.
 */
namespace Zenmerio.Calculator.Core.Json {

    internal static class ExpressionAttributeConverters {
        public static UserEquationAttributeConverter UserEquation()
            => new UserEquationAttributeConverter();

        public static UserExpressionAttributeConverter UserExpression()
            => new UserExpressionAttributeConverter();

        public static TokenExpressionAttributeConverter TokenExpression { get; }
            = new TokenExpressionAttributeConverter();
        public static WrapperAttributeConverter Wrapper { get; }
            = new WrapperAttributeConverter();
        public static CalculatorHistoryEntryAttributeConverter HistoryEntry { get; }
            = new CalculatorHistoryEntryAttributeConverter();
    }

}
