/*
 * Binds the external keyboard's special keys (return, arrows, escape, tab, undo and redo) on a
 * calculator action manager, and writes matching lines into the help manager. Delete, left arrow
 * and right arrow are replaced by on-screen key actions. Up and down arrow get commands that try a
 * vertical move and then fall back to a horizontal one. Which escape and tab bindings are added
 * depends on the screen and the undoRedo flag.
 */
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Actions {
    static class ExternalSpecialKeyBindings {
        public static void BindExternalSpecialKeypresses(CalculatorActionManager manager, HelpHtmlManager help,
            IActionScreenContext screen, bool undoRedo)
        {
            manager.BindReturnKeyPress(KeyActionType.ShortPress, CalculatorCommands.ExternalEnter());
            manager.BindActionReplacement(ExternalKeypresses.Delete, new KeyAction("key_del"));
            manager.BindActionReplacement(ExternalKeypresses.LeftArrow, new KeyAction("key_left"));
            manager.BindActionReplacement(ExternalKeypresses.RightArrow, new KeyAction("key_right"));
            manager.BindAction(ExternalKeypresses.UpArrow, CommandEnumerables.TryMoveUpThenLeft());
            manager.BindAction(ExternalKeypresses.DownArrow, CommandEnumerables.TryMoveDownThenRight());
            help.AddKeypressHelpLine("arrow keys", "movement");
            // Clear.TryDoExecute on the screen serves as a test. If it succeeds, Escape is
            // replaced by the on-screen clear key; otherwise Escape pops the context.
            if (CalculatorCommands.Clear.TryDoExecute(screen, null, false)) {
                manager.BindActionReplacement(ExternalKeypresses.Escape, new KeyAction("key_clr"));
                help.AddKeypressHelpLine("escape", "clear. Press three times to clear all");
            }
            else {
                manager.BindAction(ExternalKeypresses.Escape, CommonCommands.PopContext);
            }
            // These bindings need both the undoRedo flag and a non-null screen. Without them, Tab,
            // undo, redo and Exit stay unbound here, while the shift-escape help line below is
            // still added.
            if (undoRedo && screen != null) {
                manager.BindAction(ExternalKeypresses.Tab, CommandEnumerables.MoveFieldOrCursorRight());
                help.AddKeypressHelpLine("tab", "move right");
                manager.BindAction(ExternalKeypresses.Undo, CalculatorCommands.Undo);
                help.AddKeypressHelpLine("control-Z", "undo");
                manager.BindAction(ExternalKeypresses.Redo, CalculatorCommands.Redo);
                help.AddKeypressHelpLine("shift-control-Z", "redo");
                manager.BindAction(ExternalKeypresses.Exit, CommonCommands.PopContext);
            }
            help.AddShiftEscapeExitLine(screen);
        }
    }
}
