/*
 * Single callback for handling a graph image, taking no arguments.
 */
namespace Zenmerio.Calculator.Core
{
    public interface IHandleGraphImage
    {
        void HandleGraphImage();
    }
}
