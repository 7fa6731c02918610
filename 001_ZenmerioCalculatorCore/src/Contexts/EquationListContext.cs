/*
 * Screen contexts for the equations tab. EquationListContext lists the user equations of the type
 * set by the window model's EquationsTabMode. Its left button clears the list into a cache or
 * restores it, and its right button pushes a mode picker. EquationsTabWrapperContext holds lazily
 * created equation, game and dataset list contexts. It shows whichever one the mode's
 * GetScreenContext returns and chooses again on each cache reload notification.
 */
using System.Linq;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.ListPick;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts {
  using Zenmerio.Calculator.Core.Commands.GenericProperties;
  using Zenmerio.Calculator.Core.Expressions;
  using Zenmerio.Calculator.Core.ListView;
  using Zenmerio.Common.Graphics.Bars;

  public class EquationListContext : WindowModelListScreenContext, ISave {

    /// <summary>
    /// Registers for the cache reload notification and responds with ReloadWhenPossible.
    /// </summary>
    public EquationListContext(IGetWindowModel model) : base(model) {
      WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, NotificationKey.CacheReloadKey, () => this.ReloadWhenPossible());
    }

    public virtual bool IsGame() {
      return false;
    }

    /// <summary>
    /// Reloads only when the store has equations of the current type and whether that type is the
    /// guess-my-function game matches IsGame. With IsGame false here, the game type never reloads
    /// this list.
    /// </summary>
    public override bool ShouldTryReload() {
      var type = this.EquationsTabType;
      var store = this.GetExpressionStore();
      var rows = store.EquationsForUserExpressionType(type, false);
      var hasRows = rows.Count > 0;
      var isGame = type == UserExpressionType.Guess_My_Function_Game;
      var gameFlag = isGame == this.IsGame();
      var data = hasRows && gameFlag;
      return data;
    }

    public override bool IsBookmark() {
      return true;
    }


    public void SaveToTable() {
      var mode = this.Mode;
      var store = this.GetExpressionStore();
      store.SaveUserEquationsOfType(mode, this.GetWindowModel());
    }

    public override IEnumerable<IListItem> GetRowsForModel() {
      var data = CalculatorListViewModels.GetRowsForModel(this);
      return data;
    }

    /// <summary>
    /// An empty list counts as all empty. CacheRestoreStates.FromBools combines two flags: whether
    /// any equation has content, and the result of UncacheUserEquationList called with false.
    /// </summary>
    public CacheRestoreState GetCacheRestoreState() {
      var list = Equations;
      var empty = list.All(eqn => eqn.IsEmpty);
      var cached = this.GetExpressionStoreViaWM().UncacheUserEquationList(list, false);
      return CacheRestoreStates.FromBools(!empty, cached);
    }

    public override void RightButtonPressed() {
      ListPickContext list = ListScreenContextFactory.NewEquationsModeListPickContext(this);
      this.Push(list);
    }

    /// <summary>
    /// Returns "Clear all" whenever caching is possible, even if restoring is too. Returns
    /// "Restore" when only restoring is possible, and null otherwise.
    /// </summary>
    public string GetCacheRestoreLeftButtonTitle() {
      var state = this.GetCacheRestoreState();
      switch (state) {
        case CacheRestoreState.CanCache:
        case CacheRestoreState.CanCacheOrRestore:
          return "Clear all";
        case CacheRestoreState.CanRestore:
          return "Restore";
      }
      return null;
    }

    /// <summary>
    /// Clear all caches the equations before resetting each one, so the cached copy is taken before
    /// they are emptied. Restore uncaches them with true. The top bar is then refreshed because its
    /// left title depends on the new state, and the list reloads.
    /// </summary>
    public override void LeftButtonPressed() {
      var state = this.GetCacheRestoreState();
      var store = this.GetExpressionStoreViaWM();
      var equations = this.Equations;
      switch (state) {
        case CacheRestoreState.CanCache:
        case CacheRestoreState.CanCacheOrRestore:
          store.CacheUserEquationList(equations);
          foreach (var equation in equations) {
            equation.Reset();
          }
          break;
        case CacheRestoreState.CanRestore:
          store.UncacheUserEquationList(equations, true);
          break;
      }
      var data = AppEnvironment.DefaultScreenElementMetadata;
      this.UpdateTopBar(data, true);
      this.ReloadWhenPossible();
    }

    public override bool WantsProUpgradeBottomBar() {
      return WJOperatingSystem.Current.IsMac() || WJOperatingSystem.Current.IsMSWindows();
    }
    /// <summary>
    /// Read from the window model on every access, so Mode, EquationsTabType and Equations follow
    /// the current setting.
    /// </summary>
    public EquationsTabMode Mode {
      get {
        var data = this.GetEquationsTabModeViaWM();
        return data;
      }
    }
    public UserExpressionType EquationsTabType {
      get {
        return this.Mode.ExpressionType;
      }
    }
    public List<UserEquation> Equations {
      get {
        var type = this.EquationsTabType;
        var gv = PlatformCalculatorAppConvenience.EquationsForExpressionType(this.GetExpressionStore(), type);
        return gv;
      }
    }

    public override BarPositioningStrategy GetAdPositioningStrategy() {
      return BarPositioningStrategies.BottomFixed;
    }

    public IEnumerable<string> GetTitles() {
      return this.Mode.GetContextTitles();
    }

    /// <summary>
    /// A title from the mode takes precedence; the cache or restore title is used only when the
    /// mode gives null.
    /// </summary>
    public string GetLeftButtonTitle() {
      return this.Mode.GetLeftButtonTitle() ?? this.GetCacheRestoreLeftButtonTitle();
    }

    /// <summary>
    /// Refreshes the top bar on resume, since its left title is computed from the current cache
    /// state.
    /// </summary>
    public override void OnResume() {
      base.OnResume();
      var data = AppEnvironment.DefaultScreenElementMetadata;
      this.UpdateTopBar(data, true);
    }

    public override TitleBarInfo GetTitleBarInfo(bool tryHard) {
      var titles = this.GetTitles();
      var leftTitle = this.GetLeftButtonTitle();
      var rightTitle = "Mode";
      return TitleBarInfos.WithButtons(titles, rightTitle, leftTitle);
    }

    public override ReloadType GetDefaultReloadTypeOnResume() {
      return ReloadType.Full;
    }

    public override IListViewModelFactory GetListViewModelFactory() {
      return CalculatorListViewModelFactories.Equations;
    }

  }

  public class EquationsTabWrapperContext : WindowModelWrapperScreenContext {

    /// <summary>
    /// Backing fields for the three child contexts. Each is created on first read of its public
    /// property, with this wrapper as the window model source.
    /// </summary>
    protected EquationListContext _DefaultContext {
      get;
      set;
    }
    protected GameEquationListContext _GameContext {
      get;
      set;
    }
    protected DatasetListContext _DataContext {
      get;
      set;
    }
    public virtual EquationListContext DefaultContext {
      get {
        if (this._DefaultContext == null) {
          this._DefaultContext = new EquationListContext(this);
        }
        return this._DefaultContext;
      }
    }
    public virtual GameEquationListContext GameContext {
      get {
        if (this._GameContext == null) {
          this._GameContext = new GameEquationListContext(this);
        }
        return this._GameContext;
      }
    }
    public virtual DatasetListContext DataContext {
      get {
        if (this._DataContext == null) {
          this._DataContext = new DatasetListContext(this);
        }
        return this._DataContext;
      }
    }

    /// <summary>
    /// Asks the current mode which child context to show and makes it current. Runs at construction
    /// and again on each cache reload notification.
    /// </summary>
    public void UpdateCurrentContext() {
      var mode = this.GetEquationsTabModeViaWM();
      var context = mode.GetScreenContext(this);
      this.SetCurrentContext(context);
    }
    public void SetupNotifications() {
      WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, NotificationKey.CacheReloadKey, _ => this.UpdateCurrentContext());
    }

    /// <summary>
    /// The current context is chosen before the observer is added, so a context exists before any
    /// reload calls UpdateCurrentContext.
    /// </summary>
    public EquationsTabWrapperContext(IGetWindowModel source) : base(source) {
      this.UpdateCurrentContext();
      this.SetupNotifications();
    }
  }
}
