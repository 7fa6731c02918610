/*
 * Builds the calculator's keymap by registering commands on an ActionManager under key names.
 * SetupBindings is the entry point and calls the helpers for arrow moves, programmable operators
 * and matrix keys. BindProgrammableOperator also writes into the shared Settings.S, so running
 * setup changes global settings as well as the manager.
 */
using System;
using System.Collections.Generic;
using Zenmerio;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Commands
{
	public static class CalculatorBindingTable
	{
		/// <summary>
		/// Gives one key two behaviours: a single short press runs the given command, and two
		/// presses in a row run ExecuteProgrammableInsertCommand for that key name. The key name is
		/// also added to the shared ProgrammableKeypressNames set, and because it is a HashSet a
		/// repeated name is stored only once.
		/// </summary>
		public static void BindProgrammableOperator(
			ActionManager manager,
			string keypressName,
			IGenericCommand command)
		{
			// The same KeyPress instance serves the single binding and both entries of the
			// two-press sequence.
			IAction ak = new KeyPress(keypressName, KeyPressType.ShortPress);
			manager.BindAction(ak, command);
			var sequence = new List<IAction>();
			sequence.Add(ak);
			sequence.Add(ak);
			manager.BindActionSequence(sequence, new ExecuteProgrammableInsertCommand(keypressName));
			Settings s = Settings.S;
			HashSet<string> programmableKeypressNames = s.ProgrammableInsertCommandLookups.ProgrammableKeypressNames;
			// Later code can read this set to learn which key names have a programmable insert.
			programmableKeypressNames.Add(keypressName);
		}	

		public static void BindBigMoves(ActionManager manager)
		{
			// The up and down keys move between rows, and the big left and right keys use
			// MoveCursorOrFieldCommand rather than plain cursor moves.
			manager.BindKeyPress("key_up",new MoveUpCommand());
			manager.BindKeyPress("key_down",new MoveDownCommand());
			manager.BindKeyPress("key_bigLeft",new MoveCursorOrFieldCommand(HorizontalDirection.Left));
			manager.BindKeyPress("key_bigRight",new MoveCursorOrFieldCommand(HorizontalDirection.Right));
		}

		public static void BindMatrixKey(ActionManager manager,string matrixName)
		{
			// The key name is the prefix plus the matrix name, so "A" gives "key_MatrixA". The
			// name is used once for the inserted matrix token and once for the matrix edit
			// command.
			string matrixKey = "key_Matrix"+matrixName; 
			manager.BindKeyPressWithTriple(matrixKey,new InsertTokenCommand(CalculatorTokenFactory.CreateMatrixToken(matrixName)), new EditMatrixCommand(matrixName));
		}


		/// <summary>
		/// Registers every key. The order matters when a later call uses a key name that is already
		/// bound.
		/// </summary>
		public static void SetupBindings(ActionManager manager)
		{
			BindBigMoves(manager);
			manager.BindKeyPress("key_0", new InsertDigitCommand("0"));
			manager.BindKeyPress("key_1", new InsertDigitCommand("1"));
			manager.BindKeyPress("key_2", new InsertDigitCommand("2"));
			manager.BindKeyPress("key_3", new InsertDigitCommand("3"));
			manager.BindKeyPress("key_4", new InsertDigitCommand("4"));
			manager.BindKeyPress("key_5", new InsertDigitCommand("5"));
			manager.BindKeyPress("key_6", new InsertDigitCommand("6"));
			manager.BindKeyPress("key_7", new InsertDigitCommand("7"));
			manager.BindKeyPress("key_8", new InsertDigitCommand("8"));
			manager.BindKeyPress("key_9", new InsertDigitCommand("9"));
			manager.BindKeyPress("key_dot", new InsertDigitCommand("."));
			BindProgrammableOperator(manager, "key_add", new InsertBinaryOperatorCommand(CalculatorTokenFactory.CreateAddToken()));
			BindProgrammableOperator(manager, "key_divide", new InsertBinaryOperatorCommand(CalculatorTokenFactory.CreateDivideToken()));
			BindProgrammableOperator(manager, "key_multiply", new InsertBinaryOperatorCommand(CalculatorTokenFactory.CreateMultiplyToken()));
			BindProgrammableOperator(manager, "key_power", new InsertBinaryOperatorCommand(CalculatorTokenFactory.CreatePowerToken()));
			// Subtract is bound with two commands built from the subtract token: a plain token
			// insert and a binary operator insert.
			manager.BindKeyPress("key_subtract", new InsertTokenCommand(CalculatorTokenFactory.CreateSubtractToken()),new InsertBinaryOperatorCommand(CalculatorTokenFactory.CreateSubtractToken()));
			manager.BindKeyPress("key_openParen", new InsertTokenCommand(CalculatorTokenFactory.CreateOpenParenToken()));
			manager.BindKeyPress("key_left", new MoveCursorCommand(HorizontalDirection.Left));
			manager.BindKeyPress("key_right", new MoveCursorCommand(HorizontalDirection.Right));
			manager.BindKeyPress("key_del", new DeleteTokenCommand());
			manager.BindKeyPress("key_clr", new ClearCommand());
			// key_clr has three bindings: a short press runs ClearCommand, a long press runs
			// ClearAllCommand, and three presses in a row also run ClearAllCommand.
			manager.BindKeyPress("key_clr", KeyPressType.LongPress, new ClearAllCommand());
			manager.BindActionSequence(new List<IAction>() {
				new KeyPress("key_clr"),new KeyPress("key_clr"),new KeyPress("key_clr")
			}, new ClearAllCommand());
			// Two key names share the same evaluate-or-close-paren behaviour.
			manager.BindKeyPress("key_equal", new EvaluateOrInsertCloseParenCommand());
			manager.BindKeyPress("key_equalCloseParen", new EvaluateOrInsertCloseParenCommand());
			manager.BindKeyPress("key_closeParen", new InsertTokenCommand(CalculatorTokenFactory.CreateCloseParenToken()));
			// This key gets InsertECommand as its first command and EKeyDoubleTapCommand as its
			// second.
			manager.BindKeyPress("key_eE", CommandFactory.InsertECommand, new EKeyDoubleTapCommand());
			manager.BindKeyPress("key_pi", CommandFactory.InsertPiCommand);
			manager.BindKeyPress("key_sqrt", new InsertFunctionCommand("sqrt("));
			manager.BindKeyPress("key_cnst", new FunctionListCommand(FunctionListSource.CNST));
			manager.BindKeyPress("key_func", new FunctionListCommand(FunctionListSource.FUNC));
			manager.BindKeyPress("key_matrix", new FunctionListCommand(FunctionListSource.MATRIX));
			manager.BindKeyPress("key_units", CommandFactory.PushUnitConverter);
			manager.BindKeyPress("key_trig", new FunctionListCommand(FunctionListSource.TRIG));
			// The text shown comes from the OperatingSystem's GetCalculatorAdText, passed as a
			// method, together with a fixed title.
			manager.BindKeyPress("key_calc", CommandFactory.PushText(CalculatorEnvironment.OperatingSystem.GetCalculatorAdText,"Free Graphing Calculator"));
			// This key name is bound to a command that does nothing.
			manager.BindKeyPress("key_not_a_key", new NoOpCommand());
			// The combined variable keys pair a variable insert with a pi insert. The plain key_t
			// and key_x bind only the variable.
			manager.BindKeyPress("key_tPi", new InsertVariableCommand("t"), CommandFactory.InsertPiCommand);
			manager.BindKeyPress("key_t", new InsertVariableCommand("t"));
			manager.BindKeyPress("key_theta", new InsertVariableCommand("θ"));
			manager.BindKeyPress("key_xPi", new InsertVariableCommand("x"), CommandFactory.InsertPiCommand);
			manager.BindKeyPress("key_thetaPi", new InsertVariableCommand("θ"), CommandFactory.InsertPiCommand);
			manager.BindKeyPress("key_x", new InsertVariableCommand("x"));
			manager.BindKeyPress("key_y", new InsertVariableCommand("y"));
			manager.BindKeyPress("key_solve", new SolveCommand());
			manager.BindKeyPress("key_save", new SaveOrInsertCloseParenCommand());
			manager.BindKeyPress("key_next", new NextFieldCommand());
			manager.BindKeyPress("key_previous", new PreviousFieldCommand());
			manager.BindKeyPress("history_left", new InsertTokenExpressionCommand());
			manager.BindKeyPress("history_right", new InsertWrapperCommand());
			manager.BindKeyPress("key_i", CommandFactory.InsertImaginaryICommand);
			manager.BindKeyPress("key_ok",new UCCCloseOKCommand());
			manager.BindKeyPress("key_cancel", new UCCCloseCancelCommand());
			manager.BindKeyPress("key_eDef", new InsertTokenCommand(CalculatorTokenFactory.CreateBigEToken()));
			manager.BindKeyPress("key_addSubtract", new AlternateSignCommand());
			// key_dotI pairs a decimal point insert with an imaginary i insert.
			manager.BindKeyPress("key_dotI", new InsertDigitCommand("."),CommandFactory.InsertImaginaryICommand);
			manager.BindKeyPress("key_lessThan", new ChangeInequalityCommand("<"));
			manager.BindKeyPress("key_greaterThan", new ChangeInequalityCommand(">"));
			manager.BindKeyPress("key_lEq", new ChangeInequalityCommand("≤"));
			manager.BindKeyPress("key_gEq", new ChangeInequalityCommand("≥"));
			manager.BindKeyPress("key_MatrixD", new DebugLogCommand());
			manager.BindKeyPress("key_size", new ChangeMatrixEditModeCommand());
			// Matrix keys are made for the names A, B, C, D, F, G, H and J only.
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
