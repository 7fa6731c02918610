/*
 * Says whether external keyboard input is accepted, and handles keypresses.
 */
using Zenmerio.Common.Actions;

namespace Zenmerio.Common
{
    public interface IExternalKeyboard
    {
        bool AcceptsExternalKeyboardInput ();
        void HandleExternalKeypress (Key key, object data);
    }
}
