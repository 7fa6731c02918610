/*
 * Supplies the object that handles undo and redo.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common
{
    public interface IGetUndoRedo
    {
        IUndoRedo GetUndoRedo();
    }
}
