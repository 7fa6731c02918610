using Zenmerio.Common.Actions;

namespace Zenmerio.Calculator.Core.Actions
{
    /// <summary>
    /// An action manager that the binding tables can fill with key bindings.
    /// </summary>
    public interface IBindableActionManager : Zenmerio.Common.Actions.IActionManager, IBindAction
    {
    }
}
