/*
 * Defines left and right cursor movers by passing a fixed step of -1 or +1 to the
 * TokenExpressionCursorMoverDelta base class.
 */
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
internal class TokenExpressionCursorMoverLeft : TokenExpressionCursorMoverDelta
{
    public TokenExpressionCursorMoverLeft() : base(-1)
    {
    }
}


internal class TokenExpressionCursorMoverRight : TokenExpressionCursorMoverDelta
{
    public TokenExpressionCursorMoverRight() : base(+1)
    {
    }
}

}
