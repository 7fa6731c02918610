/*
 * Extension method that signals a change to the current expression by calling Notify on whatever
 * expression the context returns.
 */
using Zenmerio.Calculator.Core.Commands.GenericProperties;

namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
public static class ICurrentExpressionContextAdditions
{
    public static void CurrentExpressionWasChanged(this ICurrentExpressionContext context)
    {
        var expression = context.GetCurrentExpression();
        expression.Notify();
    }
}
}
