/*
 * NoOp and GenericNoOp build a new command on each call. The properties hold single instances,
 * created once when the type is initialised and shared by every caller. The movement commands
 * differ only in the signed delta they carry, and the context's move method decides what the sign
 * means.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
    /// <summary>
    /// Commands which are basic enough to be used throughout the engine
    /// </summary>
    public static class CommonCommands
    {
        //-----------------------------------------------------------------------
        public static ICommandDetails<IActionContext, T> NoOp<T>() where T: class, IActionContext
        {
            return new NoOpCommand<T>();
        }

        //-----------------------------------------------------------------------
        public static IGenericCommand GenericNoOp()
        {
			return new NoOpCommand<IActionContext>();
		}

		//-----------------------------------------------------------------------
		public static CommandBase<IMoveUpDownContext> MoveVertical(double delta)
		{
			// Builds a new command per call, for deltas other than the shared ±1 ones below.
			return new VerticalMoveCommand(delta);
		}

		//-----------------------------------------------------------------------
		public static CommandBase<IMoveUpDownContext> MoveUp { get; } = new VerticalMoveCommand(-1);
        public static CommandBase<IMoveUpDownContext> MoveDown { get; } = new VerticalMoveCommand(1);

        //-----------------------------------------------------------------------
        public static CommandBase<IMoveFieldHorizontallyContext> FieldLeft { get; } = new MoveFieldCommand(-1);
        public static CommandBase<IMoveFieldHorizontallyContext> FieldRight { get; } = new MoveFieldCommand(1);

        //-----------------------------------------------------------------------
        public static IGenericCommand PopContext { get; } = new PopContextCommand();

        //-----------------------------------------------------------------------
        public static IGenericCommand CloseOK { get; } = new CloseOKCommand();

        //-----------------------------------------------------------------------
        public static IGenericCommand StartInterruptTimer { get; } = new StartInterruptTimerCommand();
    }
}
