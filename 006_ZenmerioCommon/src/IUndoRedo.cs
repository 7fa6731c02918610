/*
 * Undo support: an undo manager, plus capturing and restoring context state.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common
{
    public interface IUndoRedo
    {
        UndoManager UndoManager { get; }
        bool UpdateFromUndoState(IContextState state);
        IContextState GetUndoState();
    }
}
