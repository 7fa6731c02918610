/*
 * Receives right button presses.
 */
namespace Zenmerio.Common
{
    public interface IRightButtonListener
    {
        void RightButtonPressed();
    }
}
