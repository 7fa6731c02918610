using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// An action screen that the zoom keys (GraphInfoZoomCommand, GraphInfoZoomModeCommand) act on.
    /// </summary>
    public interface IZoomCommandActionScreenContext : IZoomCommandTarget, IActionScreenContext
    {
    }
}
