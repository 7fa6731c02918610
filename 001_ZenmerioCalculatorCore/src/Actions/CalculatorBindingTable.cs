/*
 * Binds named calculator keypresses to commands on a CalculatorActionManager, so that each key,
 * double press, triple press, long press or interrupt runs a given command. Each table instance
 * holds one text keypress handler, chosen at construction, which SetupBindings installs on the
 * manager together with the paste manager. SetupBindings then binds the key groups one by one:
 * special keys, moves, digits, operators, functions, variables, relations and matrix keys.
 * BindProgrammableOperator and BindMatrixKey are public helpers that SetupBindings calls for the
 * operator keys and the lettered matrix keys.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Actions
{
    class CalculatorBindingTable : ICalculatorBindingTable
    {
        public CalculatorBindingTable(ExternalTextKeypressHandler textHandler) {
            ExternalTextKeypressHandler = textHandler;
        }

        /// <summary>
        /// This handler is the only state of a table. It is read only in SetupBindings, which
        /// assigns it to manager.TextKeypressHandler, so tables built with different handlers
        /// differ only in how typed text is handled.
        /// </summary>
        ExternalTextKeypressHandler ExternalTextKeypressHandler { get; set; }

        /// <summary>
        /// For example, for "key_add" a short press runs the given command, two short presses run
        /// IndirectProgrammableInsertCommand("key_add"), and "key_add" is added to the window's
        /// programmable keypress names. The window is cast with "as IGetWindowModel", so a screen
        /// of another type passes null to that lookup.
        /// </summary>
        public void BindProgrammableOperator(CalculatorActionManager manager, IScreenContext window, string keypressName, IGenericCommand command) {
            // The action is the short press the keyboard sends, and the same action object is
            // reused as both steps of the sequence.
            var normalAction = new KeyAction(keypressName, KeyActionType.ShortPress, KeyType.Calculator);
            manager.BindAction(normalAction, command);
            var sequence = new List<IAction> { normalAction, normalAction };
            manager.BindActionSequence(sequence, new IndirectProgrammableInsertCommand(keypressName));
            IGetWindowModelAdditions.GetProgrammableKeypressNamesViaWM(window as IGetWindowModel).Add(keypressName);
        }

        /// <summary>
        /// The key name is built from the matrix name, so "A" gives "key_MatrixA". That name gets a
        /// triple binding, with a token insert for that matrix and an edit command for it. It also
        /// gets an interrupt binding that shows the matrix overlay.
        /// </summary>
        public void BindMatrixKey(CalculatorActionManager manager, string matrixName) {
            var keypressName = "key_Matrix" + matrixName;
            ActionManagerAdditions.BindKeyPressWithTriple(manager,
                keypressName, 
                new InsertTokenCommand(CalculatorTokens.CreateMatrixToken(matrixName)),
                new EditMatrixCommand(matrixName));
            var action = CalculatorCommands.ShowMatrixOverlay();
            ActionManagerAdditions.BindKeyInterrupt(manager, keypressName, action);
        }


        /// <summary>
        /// Order matters here: the special keypresses are bound first with undoRedo set, then
        /// the text handler and paste manager are attached before any per-key bindings.
        /// </summary>
        public void SetupBindings(CalculatorActionManager manager, PasteActionManager paste, IActionScreenContext screen, HelpHtmlManager helpManager) {
            var textKeypressHandler = this.ExternalTextKeypressHandler;
            // The graph table passes undoRedo false here, so the two setups differ in that flag.
            ExternalSpecialKeyBindings.BindExternalSpecialKeypresses(manager, helpManager, screen, undoRedo: true);
            manager.TextKeypressHandler = textKeypressHandler;
            manager._PasteActionManager = paste;

            MoveBindings.BindMoves(manager);

            // Digit keys come from the manager's own BindDigits, and the decimal point is bound on
            // its own through InsertDigit(".").
            manager.BindDigits();

            manager.BindKeyPress("key_dot", CalculatorCommands.InsertDigit("."));

            // Only add, divide, multiply and power go through BindProgrammableOperator. Subtract
            // is bound directly with two commands, so it gets no two-press sequence from this
            // method and is not added to the programmable names.
            BindProgrammableOperator(manager, screen, "key_add", CalculatorCommands.InsertAnsThenToken(CalculatorTokens.CreateAddToken()));
            BindProgrammableOperator(manager, screen, "key_divide", CalculatorCommands.InsertAnsThenToken(CalculatorTokens.CreateDivideToken()));
            BindProgrammableOperator(manager, screen, "key_multiply", CalculatorCommands.InsertAnsThenToken(CalculatorTokens.CreateMultiplyToken()));
            BindProgrammableOperator(manager, screen, "key_power", CalculatorCommands.InsertAnsThenToken(CalculatorTokens.CreatePowerToken()));
            manager.BindKeyPress("key_subtract", CalculatorCommands.InsertAnsThenToken(CalculatorTokens.CreateSubtractToken()), new InsertTokenCommand(CalculatorTokens.CreateSubtractToken()));
            manager.BindKeyPress("key_openParen", new InsertTokenCommand(CalculatorTokens.CreateOpenParenToken()));

            manager.BindKeyPress("key_left", CommandEnumerables.MoveCursorOrFieldLeft());
            manager.BindKeyPress("key_right", CommandEnumerables.MoveCursorOrFieldRight());

            manager.BindKeyPress("key_del", CalculatorCommands.DeleteToken);

            // The clear key has three bindings: one press clears, and both a long press and
            // three presses in a row clear everything.
            manager.BindKeyPress("key_clr", CalculatorCommands.Clear);
            manager.BindKeyPress("key_clr", KeyActionType.LongPress, new ClearAllCommand());
            // Unlike the programmable operators, this sequence builds three separate KeyAction
            // objects for the same short press.
            manager.BindActionSequence(new List<IAction>() {
                new KeyAction("key_clr", KeyActionType.ShortPress, KeyType.Calculator), new KeyAction("key_clr", KeyActionType.ShortPress, KeyType.Calculator), new KeyAction("key_clr", KeyActionType.ShortPress, KeyType.Calculator)
            }, new ClearAllCommand());

            // Both equal keys get the same kind of command, but the factory is called once for
            // each binding.
            manager.BindKeyPress("key_equal", CalculatorCommands.EvaluateOrInsertCloseParen());
            manager.BindKeyPress("key_equalCloseParen", CalculatorCommands.EvaluateOrInsertCloseParen());
            manager.BindKeyPress("key_closeParen", new InsertTokenCommand(CalculatorTokens.CreateCloseParenToken()));

            manager.BindKeyPress("key_eE", CalculatorCommands.InsertE, new EKeyDoubleTapCommand());
            manager.BindKeyPress("key_pi", CalculatorCommands.InsertPi, CalculatorCommands.PiKeyDoubleTapCommand);
            // Both function keys insert their text through ProgrammableInsert with the same second
            // argument, and neither gets a second command.
            manager.BindKeyPress("key_sqrt", CalculatorCommands.ProgrammableInsert("sqrt(", -1));
            manager.BindKeyPress("key_ddx", CalculatorCommands.ProgrammableInsert("d/dx(", -1));

            // Each of these four keys is tied to its own FunctionListSource value through the
            // manager's optional-double binding.
            manager.BindFunctionKeypressWithOptionalDouble("key_cnst", FunctionListSource.CNST);
            manager.BindFunctionKeypressWithOptionalDouble("key_func", FunctionListSource.FUNC);
            manager.BindFunctionKeypressWithOptionalDouble("key_trig", FunctionListSource.TRIG);
            manager.BindFunctionKeypressWithOptionalDouble("key_matrix", FunctionListSource.MATRIX);
            manager.BindKeyPress("key_units", CalculatorCommands.PushUnitConverter);


            // The page is loaded through the platform resource provider, with three title strings
            // passed along.
            manager.BindKeyPress("key_calc", CalculatorCommands.PushWeb("Html.CalculatorsFromTriangleSolver.html", PlatformApp.Current.ResourceProvider, "Graphing Calculator Apps", "Graphing Calculators", "Calculators"));
            manager.BindKeyPress("key_matrixList", CalculatorCommands.PushMatrixList);


            // This name still gets a binding, but the bound command is a no-op.
            manager.BindKeyPress("key_not_a_key", CommonCommands.GenericNoOp());

            // The combined keys take a variable insert as the first command and InsertPi as the
            // second. Plain key_t and key_theta take only the variable.
            manager.BindKeyPress("key_tPi", CalculatorCommands.InsertVariable("t"), CalculatorCommands.InsertPi);
            manager.BindKeyPress("key_t", CalculatorCommands.InsertVariable("t"));

            manager.BindKeyPress("key_theta", CalculatorCommands.InsertVariable("θ"));
            manager.BindKeyPress("key_xPi", CalculatorCommands.InsertVariable("x"), CalculatorCommands.InsertPi);
            manager.BindKeyPress("key_thetaPi", CalculatorCommands.InsertVariable("θ"), CalculatorCommands.InsertPi);
            
            // The manager's own variable bindings run after the explicit variable keys bound
            // above.
            manager.BindVariables();

            manager.BindKeyPress("key_solve", CalculatorCommands.Solve());
            manager.BindKeyPress("key_solveCloseParen", CalculatorCommands.SolveOrInsertCloseParen);

            manager.BindKeyPress("key_save", CalculatorCommands.SaveOrInsertCloseParen());

            manager.BindKeyPress("key_next", CommonCommands.FieldRight);
            manager.BindKeyPress("key_previous", CommonCommands.FieldLeft);

            manager.BindKeyPress("history_left", new InsertTokenEnumerableCommand());
            manager.BindKeyPress("history_right", new InsertWrapperCommand());

            manager.BindKeyPress("key_i", CalculatorCommands.InsertImaginaryI);

            manager.BindKeyPress("key_ok", CommonCommands.CloseOK);
            manager.BindKeyPress("key_cancel", CommonCommands.PopContext);

            manager.BindKeyPress("key_eDef", new InsertTokenCommand(CalculatorTokens.CreateBigEToken()), CalculatorCommands.DefineAUnit);
            manager.BindKeyPress("key_addSubtract", new AlternateSignCommand());
            manager.BindKeyPress("key_dotI", CalculatorCommands.InsertDigit("."), CalculatorCommands.InsertImaginaryI);

            // All four relation keys use ChangeRelation, each with its own symbol string.
            manager.BindKeyPress("key_lessThan", CalculatorCommands.ChangeRelation("<"));
            manager.BindKeyPress("key_greaterThan", CalculatorCommands.ChangeRelation(">"));
            manager.BindKeyPress("key_lEq", CalculatorCommands.ChangeRelation("≤"));
            manager.BindKeyPress("key_gEq", CalculatorCommands.ChangeRelation("≥"));
            manager.BindKeyPress("key_size", new ChangeMatrixEditModeCommand());

            manager.BindKeyPress("key_more", CalculatorCommands.ShowMore);
            manager.BindKeyPress("key_less", CalculatorCommands.ShowLess);

            // Eight lettered matrices are bound: A to J, leaving out E and I. Each letter gets its
            // own key name through BindMatrixKey.
            BindMatrixKey(manager, "A");
            BindMatrixKey(manager, "B");
            BindMatrixKey(manager, "C");
            BindMatrixKey(manager, "D");
            BindMatrixKey(manager, "F");
            BindMatrixKey(manager, "G");
            BindMatrixKey(manager, "H");
            BindMatrixKey(manager, "J");
        }
    }
}
