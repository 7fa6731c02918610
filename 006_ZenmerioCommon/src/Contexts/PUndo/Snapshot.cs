/*
 * Undo handling that saves an undo snapshot of the target on each update.
 */
namespace Zenmerio.Common.Contexts.PUndo
{
    public class Snapshot : UndoHandling
    {
        //-----------------------------------------------------------------------
        protected override bool DoHandleUpdate(IUndoRedo target)
        {
            // No null check is made, so the target must be present.
            target.SaveUndoSnapshot();
            return true;
        }

        //-----------------------------------------------------------------------
        public override bool HasSomethingToUndo()
        {
            return true;
        }
    }
}
