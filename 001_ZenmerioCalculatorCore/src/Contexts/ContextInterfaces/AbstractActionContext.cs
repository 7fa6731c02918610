/*
 * Gives each screen context its own ActionManager, which is created and filled with key bindings
 * while the context is constructed. FireAction hands each action, together with this context and
 * optional data, to that manager. GetClearType returns ClearType.Default and UpdateKeyboard does
 * nothing unless a subclass overrides them.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Commands.Calculator;
using ClearCommands = Zenmerio.Calculator.Core.Commands.Calculator.ClearCommands;

namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
public abstract class AbstractActionContext : AbstractScreenContext, IActionContext, IContext
{
    private ActionManager _ActionManager;

    public AbstractActionContext()
    {
        this.Initialize();
    }

    private void Initialize()
    {
        // The manager must exist before BindKeys runs, because overrides fetch it through
        // GetActionManager to register their bindings.
        _ActionManager = new ActionManager();
        // BindKeys is dispatched from the base constructor, so an override runs before the derived
        // constructor's body and must not rely on state that body sets.
        this.BindKeys();
    }

    public virtual void FireAction(IAction action, object data = null)
    {
        var actionManager = this.GetActionManager();
        actionManager.HandleAction(action, this, data);
    }

    public virtual ClearCommands.ClearType GetClearType()
    {
        return ClearCommands.ClearType.Default;
    }

    abstract protected void BindKeys();

    protected virtual ActionManager GetActionManager()
    {
        var result = _ActionManager;
        return result;
    }

    public virtual void UpdateKeyboard()
    {
    }
}
}
