using Zenmerio.Common.Commands;
namespace Zenmerio.Calculator.Core.Commands
{
    using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
    using Zenmerio.Common.Notifications;
    
    /// <summary>
    /// This base class invokes the specific implementation if the actionContext cast is successful.
    /// The context object is IActionContext because we want all calls to be wrapped in this class
    /// so that we can get free updates.
    /// </summary>
    public abstract class CommandBase<T> : IGenericCommand, ICommand<IActionContext>
        where T : class, IActionContext
    {
        protected CommandBase()
        {
        }

        /// <summary>
        /// Returns true only when the context is the command's own context type T, whatever data is
        /// passed.
        /// </summary>
        public virtual bool CanExecute(IActionContext context, object data = null)
        {
            bool valid = context is T;
            return valid;
        }

        /// <summary>
        /// Runs Execute and then refreshes the keyboard, and only when the context is a T; any
        /// other context is ignored silently, with no exception.
        /// </summary>
        public void ExecuteAndUpdate(IActionContext context, object data = null)
        {
            if (context is T)
            {
                this.Execute(context as T, data);

                context.UpdateKeyboard();
            }
        }

        public void Undo(IActionContext context, object data = null)
        {
            if (context is T)
            {
                this.UndoImplementation(context as T, data);
            }
        }

        public abstract void UndoImplementation(T context, object data = null);

        /// <summary>
        /// Protected so that outside callers have to go through ExecuteAndUpdate and so always get
        /// the keyboard refresh.
        /// </summary>
        protected abstract void Execute(T context, object data); // made protected because the outside calls this and we want free updates
    }
}
