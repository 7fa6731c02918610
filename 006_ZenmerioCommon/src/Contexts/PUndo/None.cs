/*
 * Undo handling that does nothing on update and reports nothing to undo.
 */
using Zenmerio.Common.Graphics;

using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Common.Contexts.PUndo
{
    public class None : UndoHandling
    {
        //-----------------------------------------------------------------------
        public None()
        {
        }

        //-----------------------------------------------------------------------
        protected override bool DoHandleUpdate(IUndoRedo target)
        {
            // Reports false from the update and leaves the undo manager untouched.
            return false;
        }

        //-----------------------------------------------------------------------
        public override bool HasSomethingToUndo()
        {
            return false;
        }
    }
}
