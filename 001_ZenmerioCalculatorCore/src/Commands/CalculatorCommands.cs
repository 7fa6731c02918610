/*
 * Builds the calculator's key and menu commands as IGenericCommand objects for command lists. The
 * static constructor creates one shared instance each for clear, delete, undo, redo, the two
 * context pushes, the zoom commands, show more/less and the three function-list keys, and the
 * get-only properties hand out those same instances. The methods and expression-bodied properties
 * build a new command on every call. Several are ConditionalCommand lambdas that choose a concrete
 * command from the context they receive, falling back to a no-op or a default insert.
 */
using System;
using Zenmerio.Common.Commands;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Menus;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Common.Resources;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
	public static class CalculatorCommands
	{
		//This section has methods that can be used in a command list

		public static IGenericCommand ExternalEnter() => new ExternalEnterCommand();
		public static IGenericCommand InsertCloseParen()
			=> new InsertTokenCommand(CalculatorTokens.CreateCloseParenToken());
		public static IGenericCommand InsertToken(ITreeToken token)
			=> new InsertTokenCommand(token);

		/// <summary>
		/// Runs once before the class is first used. Every get-only property below is assigned here
		/// and nowhere else, so a new one left out of this list would stay null.
		/// </summary>
		static CalculatorCommands()
		{
			Clear = new ClearCommand();
			DeleteToken = new DeleteTokenCommand();
			Undo = new UndoCommand();
			Redo = new RedoCommand();
			// Each lambda runs against the context the push is executed on: the unit converter
			// push asks the owner for its unit converter context, and the matrix list push wraps
			// the current expression context in a new MatrixListContext.
			PushUnitConverter = new PushContextCommand<IUnitConverterContextOwner>((c) => c.GetUnitConverterContext());
			PushMatrixList = new PushContextCommand<ICurrentExpressionContext>((c) => new MatrixListContext(c));
			SetZoomModeX = new GraphInfoZoomModeCommand(GraphZoomMode.X);
			SetZoomModeY = new GraphInfoZoomModeCommand(GraphZoomMode.Y);
			SetZoomModeBoth = new GraphInfoZoomModeCommand(GraphZoomMode.XAndY);
			// The shared zoom commands use fixed deltas of +1 and -1; ZoomInBy and ZoomOutBy give
			// other amounts.
			ZoomIn = new GraphInfoZoomCommand(1);
			ZoomOut = new GraphInfoZoomCommand(-1);
			ShowMore = new ShowMoreLessCommand(true);
			ShowLess = new ShowMoreLessCommand(false);
			FunctionKeypress = FunctionListKeypress(FunctionListSource.FUNC);
			ConstantsKeypress = FunctionListKeypress(FunctionListSource.CNST);
			TrigKeypress = FunctionListKeypress(FunctionListSource.TRIG);
		}

		public static ClearCommand Clear
		{ get; }
		public static DeleteTokenCommand DeleteToken
		{ get; }
		public static IGenericCommand Undo
		{ get; }
		public static IGenericCommand Redo
		{ get; }

		public static IGenericCommand InsertDigit(string text)
			=> new InsertTokenCommand(CalculatorTokens.CreateDigitToken(text));
		public static IGenericCommand InsertKeyboardText(string text)
			=> new InsertTokenCommand(CalculatorTokens.CreateStringToken(text));

		//The reason to do this for i & pi is so that multiplication is
		//inserted appropriately.
		public static IGenericCommand InsertImaginaryI => InsertDigit("i");
		public static IGenericCommand InsertPi => InsertSymbol("π");

		public static IGenericCommand InsertSymbol(string text)
			=> new InsertTokenCommand(CalculatorTokens.CreateSymbolToken(text, null));

		public static IGenericCommand InsertVariable(string variableName)
			=> new InsertTokenCommand(CalculatorTokens.CreateVariableToken(variableName));
		
		/// <summary>
		/// The sig-fig marker goes in as the digit token "_", by the same path as i.
		/// </summary>
		public static IGenericCommand InsertSigFig => InsertDigit("_"); 
		public static IGenericCommand InsertE => InsertSymbol("e");


		/// <summary>
		/// Replaces the relation with relationString whatever it was before, and keeps the right
		/// side.
		/// </summary>
		public static IGenericCommand ChangeRelation(string relationString)
			=> ChangeRelation((_) => relationString, false);

		public static IGenericCommand ChangeRelation(Func<string, string> changeRelationString, bool clearRightSide)
			=> new ChangeRelationCommand(changeRelationString, clearRightSide);

		/// <summary>
		/// "&lt;" becomes "≤", "&gt;" becomes "≥", and no relation (null) becomes "&lt;". Anything
		/// else, e.g. "=" or an already non-strict "≤", comes back unchanged, so a second press
		/// changes nothing.
		/// </summary>
		public static IGenericCommand MakeInequalityNonStrict()
			=> ChangeRelation((str) =>
			{
				switch (str)
				{
					case "<":
						return "≤";
					case ">":
						return "≥";
					case null:
						return "<";
					default:
						return str;
				}
			}, false);

		/// <summary>
		/// Forces the relation to "=" and passes clearRightSide as true, so whatever sits right of
		/// the relation is removed.
		/// </summary>
		public static IGenericCommand MoveCursorAfterEqualsAndClearRightSide()
			=> ChangeRelation((_) => "=", true);

		public static IGenericCommand InsertAnsThenToken(ITreeToken token)
			=> new InsertAnsThenTokenCommand(token);

		public static IGenericCommand ProgrammableInsert(string programmedString
			, int cursorMoveCountOverride = -1)
			=> new ProgrammableInsertCommand(programmedString, cursorMoveCountOverride);

		/// <summary>
		/// A new ConditionalCommand is built on each access. A context that is not
		/// ISolveCurrentExpressionContext gets a no-op. An unmatched open paren, as in "(2+3", is
		/// closed; a balanced expression is solved.
		/// </summary>
		public static IGenericCommand SolveOrInsertCloseParen
			=> new ConditionalCommand((context) =>
			{
				IGenericCommand retVal = null;
				if (context is ISolveCurrentExpressionContext solveContext)
				{
					var hasImplicitParen = solveContext.GetCurrentExpression()?.Value
						.HasUnmatchedOpenParen();
					// Comparing with true sends null, meaning there is no current expression, to
					// the Solve branch.
					if (hasImplicitParen == true)
					{
						retVal = InsertCloseParen();
					}
					else
					{
						retVal = Solve();
					}
				}
				retVal = retVal ?? CommonCommands.GenericNoOp();
				return retVal;
			});

		public static IGenericCommand PiKeyDoubleTapCommand => new ConditionalCommand((context) =>
		{
			// A context that is not IGetWindowModel, or one that yields no settings, skips the
			// sig-fig check and gets the double-π insert.
			Settings settings = (context as IGetWindowModel)?.GetSettingsViaWM();
			if (settings != null && settings.SigFigs &&
			PiKeyUpdater.GetPiKeyState(context as IPiKeyContext)
			== PiKeyUpdater.PiKeyState.PiSig)
			{
				//Significant figures pi: pressing π again changes it to π(sigfig)
				return InsertSigFig;
			}
			else
			{
				//For any other situation, this pastes the two π 
				//characters, then moves the cursor to the left of the two π.
				return ProgrammableInsert("ππ", 0);
			}
		});

		public static IGenericCommand MoveCursorTo(float displayIndex)
			=> new MoveCursorToCommand(displayIndex);

		public static CommandBase<IMoveLeftRightContext> MoveHorizontal(double delta)
			=> new HorizontalMoveCommand(delta);

		public static PushContextCommand<IUnitConverterContextOwner> PushUnitConverter
		{ get; }

		public static PushContextCommand<ICurrentExpressionContext> PushMatrixList
		{ get; }

		/// <summary>
		/// The context argument is ignored; the text screen is built from the resource path and
		/// title when the push runs.
		/// </summary>
		public static PushContextCommand<IWindowActionScreenContext>
			PushTextFromResource(string resourcePath, string title)
			=> new PushContextCommand<IWindowActionScreenContext>
				((c) => TextScreenContexts.FromAppProvider(resourcePath, title));

		public static PushContextCommand<IActionScreenContext>
			PushWeb(string path, ResourceProvider provider, params string[] possibleTitles)
		{
			return new PushContextCommand<IActionScreenContext>(
				(c) => WebScreenContexts.FromResourceFile(path, provider, possibleTitles));
		}

		public static PushContextCommand<IWindowActionScreenContext>
			PushText(Func<string> textGetter, string title)
			=> new PushContextCommand<IWindowActionScreenContext>
				((c) => TextScreenContexts.FromGetter(textGetter, title));

		/// <summary>
		/// Builds a new push command on each access. The unit to define is read from the unit
		/// converter context through UnitForDefineAUnit at push time.
		/// </summary>
		public static PushContextCommand<UnitConverterContext> DefineAUnit
		{
			get
			{
				return new PushContextCommand<UnitConverterContext>(
					(c) => new DefineAUnitContext(c, c.UnitForDefineAUnit()));
			}
		}

		public static IGenericCommand EvaluateOrInsertCloseParen()
			=> new Calculator.EvaluateOrInsertCloseParenCommand();

		public static IGenericCommand SaveOrInsertCloseParen()
			=> new Calculator.SaveOrInsertCloseParenCommand();

		public static IGenericCommand MoveDownOrInsertCloseParen()
			=> new Calculator.MoveDownOrInsertCloseParenCommand();

		public static IGenericCommand Solve() => new SolveCommand();

		public static IGenericCommand ShowMatrixOverlay() => new ShowMatrixOverlayCommand();

		public static IGenericCommand SetZoomModeX { get; }
		public static IGenericCommand SetZoomModeY { get; }
		public static IGenericCommand SetZoomModeBoth { get; }

		public static IGenericCommand ZoomInBy(double delta) => new GraphInfoZoomCommand(delta);
		/// <summary>
		/// Negates the delta, so ZoomOutBy(2) becomes GraphInfoZoomCommand(-2).
		/// </summary>
		public static IGenericCommand ZoomOutBy(double delta) => ZoomInBy(-delta);

		public static IGenericCommand ZoomIn { get; }
		public static IGenericCommand ZoomOut { get; }

		public static IGenericCommand ShowMore { get; }
		public static IGenericCommand ShowLess { get; }

		/// <summary>
		/// Returns menu when the global FunctionKeysSingleTapBehavior is ShowMenu, and context
		/// otherwise. The caller builds both commands before this choice, and the one not chosen is
		/// dropped.
		/// </summary>
		static IGenericCommand ContextOrMenu(IGenericCommand context, IGenericCommand menu)
		{
			if (GlobalCalculatorSettings.G.FunctionKeysSingleTapBehavior == FunctionKeysBehavior.ShowMenu)
			{
				return menu;
			}
			else
			{
				return context;
			}
		}

		/// <summary>
		/// The global setting is read each time the lambda runs, not when the command is built. The
		/// menu lambda casts its context with as, so a context that is not
		/// ICurrentExpressionContext reaches ForFunctionListSource as null.
		/// </summary>
		public static IGenericCommand FunctionListKeypress(FunctionListSource source)
			=> new ConditionalCommand((ctx) => ContextOrMenu(
				new FunctionListCommand(source),
				new MenuCommand((c) => CalculatorMenus.ForFunctionListSource((c as ICurrentExpressionContext), source))));
		public static IGenericCommand FunctionKeypress { get; }
		public static IGenericCommand ConstantsKeypress { get; }
		public static IGenericCommand TrigKeypress { get; }
	}
}
