using Zenmerio.Common;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// An action context whose changes can be undone and redone (the undo and redo keys).
    /// </summary>
    public interface IUndoRedoActionContext : IActionContext, IUndoRedo
    {
    }
}
