/*
 * Lets a binding table wire calculator actions using the action, paste, screen-context and help
 * managers passed to SetupBindings.
 */
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Actions
{
    public interface ICalculatorBindingTable
    {
        void SetupBindings(CalculatorActionManager manager, PasteActionManager paste, IActionScreenContext screen, HelpHtmlManager help);
    }
}
