/*
 * Binds movement keys on a calculator action manager. The on-screen arrow keys get cursor, field
 * and up or down moves. BindSmallMoves adds typed keys for fine horizontal and vertical moves and
 * documents them in the help manager. Move sizes come from the two constants.
 */
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;

namespace Zenmerio.Calculator.Core.Actions {
    static class MoveBindings {
        public const double SmallMove = 0.2;
        /// <summary>
        /// 0.2 / 5 = 0.04, so a lowercase fine-move key moves one fifth as far as its shifted form.
        /// </summary>
        public const double MicroscopicMove = SmallMove / 5;

        public static void BindUpDown(CalculatorActionManager manager) {
            manager.BindKeyPress("key_up", CommonCommands.MoveUp);
            manager.BindKeyPress("key_down", CommonCommands.MoveDown);
        }

        public static void BindLeftRight(CalculatorActionManager manager) {
            manager.BindKeyPress("key_left", CommandEnumerables.MoveCursorOrFieldLeft());
            manager.BindKeyPress("key_right", CommandEnumerables.MoveCursorOrFieldRight());
        }

        public static void BindMoves(CalculatorActionManager manager) {
            BindLeftRight(manager);
            BindUpDown(manager);
        }

        public static void BindSmallMoves(CalculatorActionManager manager, HelpHtmlManager help) {
            // Each lowercase key gives the 0.04 move, and its upper-case form the 0.2 move in the
            // same direction: "m" moves -0.04 horizontally and "M" moves -0.2. The separate keys
            // "." and ">" give +0.04 and +0.2 horizontally, and "," and "<" give +0.04 and +0.2
            // vertically.
            manager.BindExternalTextKeyPress("m", CalculatorCommands.MoveHorizontal(-MicroscopicMove),
                CalculatorCommands.MoveHorizontal(-SmallMove));
            manager.BindExternalTextKeyPress(".", CalculatorCommands.MoveHorizontal(MicroscopicMove));
            manager.BindExternalTextKeyPress(">", CalculatorCommands.MoveHorizontal(SmallMove));
            manager.BindExternalTextKeyPress("k", CommonCommands.MoveVertical(-MicroscopicMove),
                CommonCommands.MoveVertical(-SmallMove));
            manager.BindExternalTextKeyPress("l", CommonCommands.MoveVertical(-MicroscopicMove),
                CommonCommands.MoveVertical(-SmallMove));
            manager.BindExternalTextKeyPress(",", CommonCommands.MoveVertical(MicroscopicMove));
            manager.BindExternalTextKeyPress("<", CommonCommands.MoveVertical(SmallMove));
            help.AddKeypressHelpLine("m , . k or l", "like another set of arrow keys, for much smaller moves");
            help.AddKeypressHelpLine("shift", "makes any move bigger.");
        }
    }
}
