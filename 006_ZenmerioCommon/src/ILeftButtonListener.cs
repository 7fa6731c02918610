/*
 * Receives left button presses.
 */
namespace Zenmerio.Common
{
    public interface ILeftButtonListener
    {
        void LeftButtonPressed();
    }
}
