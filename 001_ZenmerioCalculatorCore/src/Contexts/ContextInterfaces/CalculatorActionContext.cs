/*
 * Registers the shared calculator key bindings from CalculatorBindingTable on the action manager
 * that AbstractActionContext creates and binds during construction.
 */
using Zenmerio.Calculator.Core.Commands;

namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
public abstract class CalculatorActionContext : AbstractActionContext
{

    protected CalculatorActionContext() : base()
    {
    }

    protected override void BindKeys()
    {
        var actionManager = this.GetActionManager();
        CalculatorBindingTable.SetupBindings(actionManager);
    }
}
}
