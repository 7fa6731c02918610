/*
 * Holds the shared binding tables, each created once when the static class is first used and then
 * returned to every caller. Four of them are CalculatorBindingTable instances that differ only in
 * their text keypress handler. The resize and graph tables bind their keys in their own ways.
 * GraphBindingTable adds a help intro, then moves, special keys without undo and redo, small moves
 * and zooms.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Actions
{
    static class CalculatorBindingTables
    {
        public static CalculatorBindingTable Generic { get; } = new CalculatorBindingTable(ExternalTextKeypressHandlers.InsertToken);
        public static CalculatorBindingTable Calculator { get; } = new CalculatorBindingTable(ExternalTextKeypressHandlers.Calculator);
        /// <summary>
        /// Inequality and ImplicitFunction take their handlers from factory method calls, which run
        /// once during static initialization. Generic and Calculator take existing members.
        /// </summary>
        public static CalculatorBindingTable Inequality { get; } = new CalculatorBindingTable(ExternalTextKeypressHandlers.Inequality());
        public static CalculatorBindingTable ImplicitFunction { get; } = new CalculatorBindingTable(ExternalTextKeypressHandlers.ImplicitFunction());
        public static ICalculatorBindingTable MatrixResize { get; } = new MatrixResizeBindingTable();
        public static ICalculatorBindingTable SystemOfEquationsResize { get; } = new SystemOfEquationsResizeBindingTable();
        public static ICalculatorBindingTable Graph { get; } = new GraphBindingTable();
    }

    class GraphBindingTable : ICalculatorBindingTable
    {
        public void SetupBindings(CalculatorActionManager manager, PasteActionManager paste, IActionScreenContext screen, HelpHtmlManager helpManager) {
            // The graph table gets no digit or operator keys. Moves are bound before the full
            // special keypresses (undoRedo false), and then the small moves and zooms add
            // their own help entries.
            helpManager.AddIntroParagraph("There are a lot of graph-related settings under Settings (⌘-8).");
            MoveBindings.BindMoves(manager);
            ExternalSpecialKeyBindings.BindExternalSpecialKeypresses(manager, helpManager, screen, undoRedo: false);
            MoveBindings.BindSmallMoves(manager, helpManager);
            ZoomBindings.BindZooms(manager, helpManager);
        }
    }
}
