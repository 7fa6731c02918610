/*
 * Extension methods that turn key names and key-press patterns into bindings on a
 * CalculatorActionManager, so that setup code can bind patterns like "single press does A, double
 * or long press does B" in one call. Each helper builds KeyAction values and passes them to the
 * manager's BindAction or BindActionSequence. Some helpers build on others: for example,
 * BindKeyPress with two commands combines the plain single-press binding with
 * BindDoubleOrLongKeyPress. The manager is the only shared state, and each call adds bindings or
 * replacements to it.
 */
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.Calculator;

namespace Zenmerio.Calculator.Core.Actions {
    internal static class ActionManagerAdditions {
        public static void BindExternalTextKeyPress(this CalculatorActionManager manager, string keyName,
            IGenericCommand command, IGenericCommand shiftedCommand = null)
        {
            // Bound as external text so the external text keypress path sees it; a plain
            // KeyAction here would not match typed characters.
            KeyAction action = new KeyAction(keyName, KeyActionType.ShortPress, KeyType.ExternalText);
            manager.BindAction(action, command);
            // The shifted binding uses the upper-case key name, so binding "m" with a shifted
            // command also binds "M". For keys such as "." the upper-case name is the same as the
            // original.
            if (shiftedCommand != null) {
                KeyAction shifted = new KeyAction(keyName.ToUpperInvariant(), KeyActionType.ShortPress, KeyType.ExternalText);
                manager.BindAction(shifted, shiftedCommand);
            }
        }

        public static void BindExternalTextKeyPressCaseIgnoring(this CalculatorActionManager manager, string keyName,
            IGenericCommand command)
        {
            // Passing one command as both the plain and the shifted command makes, for example,
            // "x" and "X" behave alike.
            manager.BindExternalTextKeyPress(keyName, command, command);
        }

        public static void BindReturnKeyPress(this CalculatorActionManager manager, KeyActionType pressType,
            IGenericCommand command)
        {
            // Binds every newline string from StringConstants.AllNewlines as a short external-text
            // press, so each kind of typed line break runs the same command.
            foreach (string key in StringConstants.AllNewlines()) {
                KeyAction keyAction = new KeyAction(key, KeyActionType.ShortPress, KeyType.ExternalText);
                manager.BindAction(keyAction, command);
            }
        }

        public static void BindActionReplacement(this CalculatorActionManager manager, IAction action,
            IAction replacement)
        {
            // Stores a replacement action rather than a command. ExternalSpecialKeyBindings uses
            // this to map keys such as the external Delete onto on-screen key actions like
            // "key_del".
            manager.ActionReplacements[action] = replacement;
        }

        public static void BindKeyPress(this CalculatorActionManager manager, string keyName, KeyActionType type,
            IGenericCommand command)
        {
            KeyAction action = new KeyAction(keyName, type);
            manager.BindAction(action, command);
        }

        public static void BindActionSequence(this CalculatorActionManager manager, IAction action1, IAction action2,
            IGenericCommand command)
        {
            List<IAction> actions = new List<IAction>() { action1, action2 };
            manager.BindActionSequence(actions, command);
        }

        public static void BindActionSequence(this CalculatorActionManager manager, IAction action1, IAction action2,
            IAction action3, IGenericCommand command)
        {
            List<IAction> actions = new List<IAction>() { action1, action2, action3 };
            manager.BindActionSequence(actions, command);
        }

        public static void BindDoubleOrLongKeyPress(this CalculatorActionManager manager, string keyName,
            IGenericCommand command)
        {
            // Two routes reach the same command: one long press, or a sequence of two short
            // presses of the same key.
            KeyAction press = new KeyAction(keyName, KeyActionType.ShortPress);
            KeyAction longPress = new KeyAction(keyName, KeyActionType.LongPress);
            manager.BindAction(longPress, command);
            manager.BindActionSequence(press, press, command);
        }

        public static void BindKeyPress(this CalculatorActionManager manager, string keyName, IGenericCommand command,
            IGenericCommand doubleOrLongPressCommand)
        {
            // The single press goes through IBindActionExtensions.BindKeyPress directly, so the
            // single-press binding and the double-or-long bindings all sit on the same key name.
            IBindActionExtensions.BindKeyPress(manager, keyName, command);
            manager.BindDoubleOrLongKeyPress(keyName, doubleOrLongPressCommand);
        }

        public static void BindFunctionKeypressWithOptionalDouble(this CalculatorActionManager manager, string keyName,
            FunctionListSource source)
        {
            // A single press runs the function-list keypress command for the source, while a
            // double or long press runs a FunctionListCommand for the same source.
            manager.BindKeyPress(keyName, CalculatorCommands.FunctionListKeypress(source),
                new FunctionListCommand(source));
        }

        public static void BindKeyPressWithTriple(this CalculatorActionManager manager, string keyName,
            IGenericCommand command, IGenericCommand tripleTapCommand)
        {
            KeyAction press = new KeyAction(keyName, KeyActionType.ShortPress);
            IBindActionExtensions.BindKeyPress(manager, keyName, command);
            // Three short presses in a row run tripleTapCommand. Unlike BindKeyPress with two
            // commands, no long-press binding is added.
            manager.BindActionSequence(press, press, press, tripleTapCommand);
        }

        public static void BindKeyInterrupt(this CalculatorActionManager manager, string keyName,
            IGenericCommand command)
        {
            // Key down starts the interrupt timer, and the interrupt (the timer firing while the key
            // is still held) runs the command.
            KeyAction down = new KeyAction(keyName, KeyActionType.OnscreenKeyDown);
            IGenericCommand startTimer = CommonCommands.StartInterruptTimer;
            manager.BindAction(down, startTimer);
            KeyAction up = new KeyAction(keyName, KeyActionType.LongInterrupt);
            manager.BindAction(up, command);
        }
    }
}
