/*
 * Abstract base for drawing one expression UI state onto a graphics context.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Graphics
{
    public abstract class ExpressionUIStateDrawer
    {
        public abstract void Draw(GraphicsContext g, AbstractExpressionUIState state);
    }
}
