using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// An expression screen that the save key can close once its expression is complete.
    /// </summary>
    public interface IClosableCurrentExpressionContext : IActionContext, IGetCurrentExpression
    {
        void Close();
    }
}
