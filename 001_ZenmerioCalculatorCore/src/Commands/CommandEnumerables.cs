/*
 * Combines commands meant for different context interfaces into one CommandPair over
 * IActionContext. This lets a single key move the cursor in one kind of context and step between
 * fields in another. Each typed command is first cast to the shared context type and then paired.
 * The three-command form nests as command1 paired with (command2, command3).
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
	internal static class CommandEnumerables
	{
		static CommandPair<T> Create<T>(ICommandDetails<IActionContext, T> command1
			, ICommandDetails<IActionContext, T> command2)
			where T : class, IActionContext
		{
			return new CommandPair<T>(command1, command2);
		}

		public static CommandPair<T> CreateCasting<T, T1, T2>
			(ICommandDetails<IActionContext, T1> command1
				, ICommandDetails<IActionContext, T2> command2)
			where T : class, IActionContext
			where T1 : class, IActionContext, T
			where T2 : class, IActionContext, T
		{
			var castCommand1 = command1.CastTo<T, T1>();
			var castCommand2 = command2.CastTo<T, T2>();
			return Create<T>(castCommand1, castCommand2);
		}

		public static CommandPair<T> Create<T>(ICommandDetails<IActionContext, T> command1
			, ICommandDetails<IActionContext, T> command2
			, ICommandDetails<IActionContext, T> command3)
			where T : class, IActionContext
		{
			var middle = Create(command2, command3);
			var retVal = Create(command1, middle);
			return retVal;
		}

		/// <summary>
		/// The same delta drives both moves. The field move gets it truncated to int: -1 and 1 pass
		/// through unchanged, while a fractional delta such as 0.5 would become 0.
		/// </summary>
		static CommandBase<IActionContext> MoveCursorOrField(double delta)
		{
			var left = CalculatorCommands.MoveHorizontal(delta);
			var field = new MoveFieldCommand((int)delta);
			return CreateCasting<IActionContext, IMoveLeftRightContext,
				IMoveFieldHorizontallyContext>(left, field);
		}

		public static IGenericCommand MoveCursorOrFieldLeft()
			=> MoveCursorOrField(-1);

		public static CommandBase<IActionContext> MoveCursorOrFieldRight()
			=> MoveCursorOrField(1);

		public static CommandBase<IActionContext> MoveFieldOrCursorRight()
		{
			//This is backwards from MoveCursorOrFieldLeft: the field move is tried first
			ICommandDetails<IActionContext, IMoveLeftRightContext> cursorCommand =
				CalculatorCommands.MoveHorizontal(1);
			return CreateCasting<IActionContext, IMoveFieldHorizontallyContext, IMoveLeftRightContext>
				(new MoveFieldCommand(1), cursorCommand);
		}

		/// <summary>
		/// Pairs the shared CommonCommands.MoveUp with FieldLeft, so one key serves contexts that
		/// move vertically as well as contexts that only step between fields. TryMoveDownThenRight
		/// mirrors this with MoveDown and FieldRight.
		/// </summary>
		public static CommandBase<IActionContext> TryMoveUpThenLeft()
			=> CreateCasting<IActionContext, IMoveUpDownContext
				, IMoveFieldHorizontallyContext>
				(CommonCommands.MoveUp,
				CommonCommands.FieldLeft);

		public static CommandBase<IActionContext> TryMoveDownThenRight()
			=> CreateCasting<IActionContext, IMoveUpDownContext,
				IMoveFieldHorizontallyContext>
				(CommonCommands.MoveDown,
				CommonCommands.FieldRight);
	}
}
