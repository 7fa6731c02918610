/*
 * Two fixed-direction cursor movers for grids: up passes a vertical delta of -1 to the shared base
 * class, and down passes +1.
 */
namespace Zenmerio.Calculator.Core.Commands
{
    internal class TokenExpressionCursorMoverUp : TokenExpressionCursorMoverGridVerticalDelta
    {
        public TokenExpressionCursorMoverUp() : base(-1) { }
    }

    internal class TokenExpressionCursorMoverDown : TokenExpressionCursorMoverGridVerticalDelta
    {
        public TokenExpressionCursorMoverDown() : base(1) { }
    }
}
