/*
 * Extension helpers that copy content into existing user expressions and equations, and that
 * report parse warnings as text.
 */
namespace Zenmerio.Calculator.Core.Expressions
{
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;
    using Zenmerio.Calculator.Core.Expressions.User;

    /// <summary>
    /// Extension methods for UserExpression and UserEquation.
    /// </summary>
    internal static class UserExpressionAdditions
    {
        public static void BecomeClone(this UserExpression expression, string cloneMe)
        {
            // The encoded string is decoded first, then copied into the existing expression, so
            // the expression object is kept.
            TokenExpression root = TokenExpression.Decode(cloneMe);
            expression.Expression.BecomeClone(root);
        }
        public static void BecomeCompleteClone(this UserEquation equation, UserEquation other)
        {
            equation.Setup(other.VariableNames, other.MyEquationsTabMode, other.IsOn, other.DefaultDisplayName, other.Expression);
            // The width multiplier is not among Setup's arguments, so it is copied separately.
            equation.GraphDrawingWidthMultiplier = other.GraphDrawingWidthMultiplier;
        }
        public static string GetHumanReadableParseInfo(this UserExpression expression)
        {
            var tokenExpression = expression.Expression;
            string result = "";
            // Any exception while parsing gives an empty string instead of propagating.
            try
            {
                result = tokenExpression.ParseOutcome().GetHumanReadableWarning();
            }
            catch
            {

            }
            return result;
        }
    }
}
