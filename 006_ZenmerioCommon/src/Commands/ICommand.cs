using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
    /// <summary>
    /// Command bound to a context type; TryDoExecute takes the base context, so callers cast.
    /// </summary>
    public interface ICommand<TContext> where TContext : IActionContext
    {
        void ExecuteAndUpdate(TContext context, object data=null);
        // Returns true if can execute on context. When using, you are responsible for unboxing context to a specific subclass of IActionContext.
        bool TryDoExecute(IActionContext context, object data, bool really);
        /// <summary>
        /// Undo behaviour for running this command on target.
        /// </summary>
        UndoHandling GetUndoHandling(TContext target);
    }
}
