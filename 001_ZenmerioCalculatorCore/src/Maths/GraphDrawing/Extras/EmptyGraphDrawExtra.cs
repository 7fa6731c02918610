/*
 * Draws nothing; subclasses such as DerivativeGraphDrawExtra override DrawExtra to draw marks and
 * append labels.
 */
namespace Zenmerio.Calculator.Core.Maths.GraphDrawing.Extras
{
    using System.Collections.Generic;
    using Common.Graphics;
    using Common.Graphics.Expressions;

    /// <summary>
    /// Implementation of IGraphDrawExtra that draws nothing.
    /// </summary>
    internal class EmptyGraphDrawExtra : IGraphDrawExtra
    {
        public virtual void DrawExtra(GraphicsContext g, GraphElement graphElement, List<List<IExpressionUIState>> graphLabels) { }
    }
}
