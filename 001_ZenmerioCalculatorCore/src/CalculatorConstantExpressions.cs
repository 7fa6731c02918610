namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Constant expressions by their codes, as ConstantExpressionAdditions.ZeroVector casts them:
    /// ZERO is code 0 (an empty entry), ONE is code 1 (an explicit zero).
    /// </summary>
    internal static class CalculatorConstantExpressions
    {
        public const ConstantExpression ZERO = (ConstantExpression)0;
        public const ConstantExpression ONE = (ConstantExpression)1;
    }
}
