/*
 * Base for commands that delegate to a command chosen per target by GetCommand.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
    public abstract class IndirectCommand<T> : CommandBase<T> where T : class, IActionContext
    {
        public abstract ICommandDetails<IActionContext, T> GetCommand(T target);

        public override bool DoExecute(T context, object data, bool really)
        {
            var command = this.GetCommand(context);
            return command.TryDoExecute(context, data, really);
        }

        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            // If the target is not a T, the cast gives null and GetCommand receives null.
            var context = target as T;
            var command = this.GetCommand(context);
            return command.GetUndoHandling(target);
        }
    }
}
