namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// A solver screen whose solve key closes an open paren of the current expression before it
    /// solves.
    /// </summary>
    public interface ISolveCurrentExpressionContext : ISolveContext, IGetCurrentExpression
    {
    }
}
