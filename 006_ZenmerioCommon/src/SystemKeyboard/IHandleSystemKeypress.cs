/*
 * Receives system keyboard input: typed text arrives as a string, and delete presses arrive
 * through a separate call.
 */
namespace Zenmerio.Common.SystemKeyboard
{
    public interface IHandleSystemKeypress
    {
        void InsertTextFromSystemKeypress(string text);
        void HandleSystemDeleteKeypress();
    }
}
