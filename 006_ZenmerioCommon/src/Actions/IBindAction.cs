/*
 * Contract that binds an action to a generic command.
 */
using Zenmerio.Common.Commands;

namespace Zenmerio.Common.Actions
{
    public interface IBindAction
    {
        void BindAction (IAction action, IGenericCommand command);
    }
}
