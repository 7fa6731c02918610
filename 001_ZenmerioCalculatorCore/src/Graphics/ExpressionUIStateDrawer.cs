using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Graphics
{
    /// <summary>
    /// Base for objects that paint one expression UI state into a graphics context.
    /// </summary>
    public abstract class ExpressionUIStateDrawer
    {
        public abstract void Draw(GraphicsContext g, AbstractExpressionUIState state);
    }
}
