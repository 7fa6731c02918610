using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
    /// <summary>
    /// A command on any action context: what bindings, keys and menus hold. It checks the
    /// context's type itself (see CommandBase).
    /// </summary>
    public interface IGenericCommand : ICommand<IActionContext>
    {
    }
}
