/*
 * Contract for routing an action with its context and data, and for reaching the paste manager.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Actions;

namespace Zenmerio.Common.Actions
{
    public interface IActionManager
    {
        void HandleAction (IAction action, IActionContext context, object data);
        PasteActionManager GetPasteActionManager();
    }
}
