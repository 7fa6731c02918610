using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// An expression screen of several fields (a grid or a list of expressions) whose left and
    /// right moves go through the cursor of the current expression and on to the next field.
    /// </summary>
    public interface IMoveFieldHorizontallyCurrentExpressionContext : IActionContext, IMoveFieldLeftRight, IGetCurrentExpression
    {
    }
}
