/*
 * Turns external keyboard input into short-press key actions and fires them on a handler, dropping
 * the input when the handler does not accept external keyboard input.
 */
using Zenmerio.Common.Actions;

namespace Zenmerio.Common.Contexts {
    public static class IActionContextAdditions {

        public static void HandleExternalKeypress(this IActionContext handler, string text) {
            if (handler.AcceptsExternalKeyboardInput()) {
                KeyAction action = new KeyAction(text, KeyActionType.ShortPress, KeyType.ExternalText);
                handler.FireAction(action);
            }
        }
        /// <summary>
        /// Unlike HandleExternalKeypress, this takes a Key rather than text and passes data along
        /// with the action.
        /// </summary>
        public static void CallHandleExternalKeypress(this IActionContext handler, Key key, object data) {
            if (handler.AcceptsExternalKeyboardInput()) {
                KeyAction action = new KeyAction(key, KeyActionType.ShortPress);
                handler.FireAction(action, data);
            }
        }
    }
}
