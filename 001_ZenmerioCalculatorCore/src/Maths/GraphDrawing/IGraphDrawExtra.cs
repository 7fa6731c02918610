using System.Collections.Generic;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    /// <summary>
    /// Something a graph mode draws on top of the curves (a derivative's tangent, an integral's
    /// area); it may add lines to the graph's labels before they are laid out.
    /// </summary>
    public interface IGraphDrawExtra
    {
        void DrawExtra(GraphicsContext g, GraphElement graphElement, List<List<IExpressionUIState>> graphLabels);
    }
}
