using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Gives the line style of the equation with the given index on the given background.
    /// </summary>
    public interface IGraphLineStyleFactory
    {
        LineStyle GetLineStyle(int equationIndex, GraphBackgroundType bg);
    }
}
