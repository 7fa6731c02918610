/*
 * Undo handling that clears the target's undo manager and reports nothing left to undo.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Contexts.PUndo
{
    public class Reset : UndoHandling
    {
        //-----------------------------------------------------------------------
        public Reset()
        {
        }

        //-----------------------------------------------------------------------
        protected override bool DoHandleUpdate(IUndoRedo target)
        {
            // A null target or null UndoManager is skipped, but the method still returns true.
            if(target != null)
            {
                target.UndoManager?.Reset();
            }
            return true;
        }

        //-----------------------------------------------------------------------
        public override bool HasSomethingToUndo()
        {
            return false;
        }
    }
}
