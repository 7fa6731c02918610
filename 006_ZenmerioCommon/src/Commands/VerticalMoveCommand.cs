/*
 * Moves vertically by the stored delta. The execution data decides whether the move is big, and
 * undo uses a snapshot.
 */
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
    public class VerticalMoveCommand : CommandBase<IMoveUpDownContext>
    {
        //-----------------------------------------------------------------------
        public VerticalMoveCommand(double negativeIsUp)
        {
            this.MoveDelta = negativeIsUp;
        }

        //-----------------------------------------------------------------------
        public double MoveDelta { get; set; }
        //-----------------------------------------------------------------------
        //-----------------------------------------------------------------------
        public override bool DoExecute(IMoveUpDownContext context, object data, bool really)
        {
            var delta = this.MoveDelta;
            // The data is read as key modifiers; any modifier other than None asks for a big move.
            var moveBig = Common.Commands.MoveCommandStatics.ShouldMoveBig(data);
            return context.MoveVertical(delta, moveBig, really);
        }

        //-----------------------------------------------------------------------
        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            // With Snapshot, ExecuteAndUpdate has the state saved before the move.
            return UndoHandlings.Snapshot;
        }
    }
}
