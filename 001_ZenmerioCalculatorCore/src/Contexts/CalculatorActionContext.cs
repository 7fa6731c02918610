/*
 * Base screen contexts for calculator key handling. A context reads the window model once from its
 * source, then reaches its store, expression store and met requirements through that model.
 * Initialize creates a CalculatorActionManager and then calls BindKeys. The derived class extends
 * BindKeys to register a binding table's bindings and help text on that manager. Enter maps to the
 * save-or-insert-close-paren command, and the clear type defaults to Default.
 */
using Zenmerio.Common.Actions;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Expressions;

namespace Zenmerio.Calculator.Core.Contexts {
  using Zenmerio.Common;
  using Zenmerio.Common.Commands;
  using Zenmerio.Common.Contexts;

  public abstract class AbstractActionContext : ActionScreenContext, IWindowActionScreenContext {

    /// <summary>
    /// The window model is read only here. Later calls to GetWindowModel and GetStore return this
    /// cached instance and do not ask the source again.
    /// </summary>
    protected AbstractActionContext(IGetWindowModel model) {
      this._WindowModel = model.GetWindowModel();
    }
    CalculatorWindowModel _WindowModel { get; set; }
    public IStore GetStore() {
      return this.GetWindowModel().GetStore();
    }
    public CalculatorWindowModel GetWindowModel() {
      return this._WindowModel;
    }
    public override ScreenContextType GetScreenContextType() {
      return ScreenContextType.Unknown;
    }
    public virtual bool CanHaveAd() {
      return this.GetAdPositioningStrategy().BarCouldExist();
    }
    public virtual Zenmerio.Calculator.Core.Commands.Calculator.ClearCommands.ClearType GetClearType() {
      return Zenmerio.Calculator.Core.Commands.Calculator.ClearCommands.ClearType.Default;
    }
    public virtual Zenmerio.Common.Notifications.NotificationKey PopKey {
      get {
        return Zenmerio.Common.Notifications.NotificationKey.MainScreenContextPopKey;
      }
    }
    public UserExpressionStore GetExpressionStore() {
      return this.GetExpressionStoreViaWM();
    }
    /// <summary>
    /// The manager must be stored before BindKeys runs, because the override in
    /// CalculatorActionContext fetches it through GetActionManager and binds keys on it.
    /// </summary>
    protected virtual void Initialize() {
      var manager = new CalculatorActionManager();
      this._ActionManager = manager;
      this.BindKeys();
    }
    protected virtual string GetEnterKeypressHelpText() {
      return null;
    }
    protected virtual void BindKeys() {

      var enterHelp = this.GetEnterKeypressHelpText();
      this.HelpManager.AddEnterLine(enterHelp);
    }
    public override IGenericCommand GetEnterKeypressCommand() {
      var command = Zenmerio.Calculator.Core.Commands.CalculatorCommands.SaveOrInsertCloseParen();
      return command;
    }
  }

  public abstract class CalculatorActionContext : AbstractActionContext {

    /// <summary>
    /// A null binding table binds nothing, not even the base Enter help line. Otherwise bindings
    /// are set up only if CommonDebug.ReturningNullCheck returns true for the manager cast to
    /// CalculatorActionManager.
    /// </summary>
    protected override void BindKeys() {
      var table = this.GetCalculatorBindingTable();
      if (table != null) {
        base.BindKeys();
        var mgr = this.GetActionManager();
        var paste = CalculatorPasteActionManagers.Tokens;
        var calc = mgr as CalculatorActionManager;
        var helpManager = this.HelpManager;
        if (CommonDebug.ReturningNullCheck(calc)) {
          table.SetupBindings(calc, paste, this, helpManager);
        }
      }
    }
    public virtual ICalculatorBindingTable GetCalculatorBindingTable() {
      return CalculatorBindingTables.Generic;
    }
    protected CalculatorActionContext(IGetWindowModel getStore) : base(getStore) {
    }
    public override Requirements LocalMetRequirements {
      get {
        var data = this.GetMetRequirementsViaWM();
        return data;
      }
    }
  }
}
