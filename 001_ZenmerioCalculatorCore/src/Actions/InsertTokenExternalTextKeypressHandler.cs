/*
 * Handles a typed text key by looking it up in a table of special commands, or else inserting it
 * as keyboard text. The chosen command is then run against the target with ExecuteAndUpdate.
 */
using Zenmerio.Common.Actions;
using Zenmerio.Common.Contexts;
using System.Collections.Generic;
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Actions {
    public class InsertTokenExternalTextKeypressHandler : ExternalTextKeypressHandler {

        public InsertTokenExternalTextKeypressHandler(Dictionary<string, IGenericCommand> specialCases) {
            SpecialCases = specialCases;
        }

        public Dictionary<string, IGenericCommand> SpecialCases {get;set;}

        public override bool TryHandleTextKeypress(IAction action, IActionContext target) {
            bool handled = false;
            // Returns false unless the target accepts external keyboard input and the key is
            // external text, letting other handlers try.
            if (target is IExternalKeyboard keyboard && keyboard.AcceptsExternalKeyboardInput()) {
                if (action is KeyAction keyAction) {
                    if (keyAction.Key.KeyType == KeyType.ExternalText) {
                        string key = keyAction.KeyName;

                        IGenericCommand command;
                        // An entry counts only when its value is non-null. For example, with the
                        // Inequality table, "<" runs ChangeRelation("<") while "5" falls through
                        // to InsertKeyboardText("5").
                        if (SpecialCases.HasNonNullValue(key)) {
                            command = SpecialCases[key];
                        }
                        else {
                            command = CalculatorCommands.InsertKeyboardText(key);
                        }

                        command.ExecuteAndUpdate(target);
                        handled = true;
                    }
                }
            }
            // A key with no special case still counts as handled in an accepting target, because
            // it is inserted as text.
            return handled;
        }
    }
}
