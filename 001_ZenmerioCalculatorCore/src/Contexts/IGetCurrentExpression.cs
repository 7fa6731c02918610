using Zenmerio.Calculator.Core.Commands.GenericProperties;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// Something that edits one current expression; the store may be null when nothing is
    /// selected.
    /// </summary>
    public interface IGetCurrentExpression
    {
        TokenExpressionGenericPropertyStore GetCurrentExpression();
    }
}
