/*
 * Command that moves the cursor horizontally by a signed delta, where a negative delta means left,
 * and records an undo snapshot.
 */
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
	internal class HorizontalMoveCommand : CommandBase<IMoveLeftRightContext>
	{
		public HorizontalMoveCommand(double negativeIsLeft)
		{
			Delta = negativeIsLeft;
		}

		double Delta { get; set; }

		/// <summary>
		/// Unlike the zoom commands, this passes really through, so the context both performs the
		/// move and decides whether it is possible. The data argument only decides, through
		/// ShouldMoveBig, whether the move is a big one.
		/// </summary>
		public override bool DoExecute(IMoveLeftRightContext context, object data, bool really)
		{
			var delta = Delta;
			bool moveBig = MoveCommandStatics.ShouldMoveBig(data);
			return context.MoveHorizontal(delta, moveBig, really);
		}

		public override UndoHandling GetUndoHandling(IActionContext target)
		{
			return UndoHandlings.Snapshot;
		}
	}
}
