/*
 * Shared cursor movers. Left and Right step the cursor one logical index, UpGrid and DownGrid
 * change the grid row, and Delta builds a stepping mover with any step size.
 */
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;

namespace Zenmerio.Calculator.Core.Commands
{
    internal static class TokenExpressionCursorMovers
    {
        /// <summary>
        /// The sign of the argument sets the direction, with negative meaning left. For example, -2
        /// steps two indices leftward.
        /// </summary>
        public static TokenExpressionCursorMover Delta(int negativeIsLeft)
        {
            return new TokenExpressionCursorMoverDelta(negativeIsLeft);
        }

        public static TokenExpressionCursorMover Left { get; } = new TokenExpressionCursorMoverDelta(-1);
        public static TokenExpressionCursorMover Right { get; } = new TokenExpressionCursorMoverDelta(1);

        public static TokenExpressionCursorMover UpGrid { get; } = new TokenExpressionCursorMoverGridVerticalDelta(-1);
        public static TokenExpressionCursorMover DownGrid { get; } = new TokenExpressionCursorMoverGridVerticalDelta(1);
    }
}
