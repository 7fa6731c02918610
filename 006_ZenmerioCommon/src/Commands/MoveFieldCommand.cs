/*
 * Moves a field horizontally by the stored Delta. The context performs the move and reports
 * whether it could, and undo uses a snapshot.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
    public class MoveFieldCommand : CommandBase<IMoveFieldHorizontallyContext>
    {
        //-----------------------------------------------------------------------
        public int Delta {get; set;}
        //-----------------------------------------------------------------------
        //-----------------------------------------------------------------------
        public MoveFieldCommand(int negativeIsLeft)
        {
            this.Delta = negativeIsLeft;
        }

        //-----------------------------------------------------------------------
        public override bool DoExecute(IMoveFieldHorizontallyContext context, object data, bool really)
        {
            var delta = this.Delta;

            // really is forwarded, so a probe asks the context whether the move is possible
            // without moving.
            return context.MoveFieldHorizontal(delta, really);
        }

        //-----------------------------------------------------------------------
        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            // With Snapshot, ExecuteAndUpdate has the state saved before the move is made.
            return UndoHandlings.Snapshot;
        }
    }
}
