/*
 * Receives zoom commands: set a graph zoom mode, or zoom by a double delta.
 */
namespace Zenmerio.Calculator.Core
{
    public interface IZoomCommandTarget
    {
        void SetCommandZoomMode(GraphZoomMode mode);
        void Zoom(double delta);
    }
}
