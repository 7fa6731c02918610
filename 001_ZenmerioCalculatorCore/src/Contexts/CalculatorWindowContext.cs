/*
 * Creates the calculator window's model and coordinates its startup load. The model is built in
 * the constructor with a callback that forwards to the LoadSynchronizer. The synchronizer takes
 * this context as its target and gets the stores it depends on from GetStoresNeededForLoad.
 * SynchronizerSaysReady finishes startup and then drops the synchronizer. The calculator and
 * unit-converter contexts are created on first access, each under its own lock. A data reload
 * rebuilds the calculator context.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common;
using Zenmerio.DataLayer.UserData;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.ReferenceResources;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using System.Collections.Immutable;
using Zenmerio.Calculator.Core.Contexts.Calculator;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core.Contexts {
  public partial class CalculatorWindowContext :
    TabbedWindowContext,
    IGetWindowModel, IGetExpressionStore, IGetStore,
    ILoadSynchTarget, IGetWindowContext, IHandleDataReload {
    private CalculatorWindowModel _WindowModel { get; set; }
    public LoadSynchronizer LoadSynchronizer { get; set; }
    private IStore _InitialLoadStore { get; set; }
    public IWindowContext GetWindowContext() { return this; }
    /// <summary>
    /// Does nothing until settings have loaded. It then queues a dummy input/output height
    /// measurement on the main thread, and reading CalculatorContext creates that context if
    /// needed.
    /// </summary>
    public void StartCalculatorCreationTask() {
      var loaded = this.GetWindowModel().GetSettingsViaWM().HaveLoaded;
      if (loaded) {
        var model = GetWindowModel();
        this.CalculatorContext.PerformOnMainThread(() => model.GetDummyInputOutputPairHeight());
      }
    }    
    /// <summary>
    /// Settings are read from the "userSettings" key-value table only when the store allows table
    /// access on the main thread. Otherwise they are created with no setup.
    /// </summary>
    private Settings CreateSettings(IStore store, TableCache tables) {
      var settingsSetup = 
        store.CanGetTablesOnMainThread() ?
          SettingsSetupTypes.LoadFromTable(tables.GetKeyValueTable("userSettings", store.GetStoreGetter())) :        
        SettingsSetupTypes.None;
      var settings = Settings.New(settingsSetup);
      return settings;
    }
    private CalculatorContext _CalculatorContext { get; set; }
    private UnitConverterContext _UnitConverterContext { get; set; }
    private object _CalculatorContextLock = new object();
    private object _UnitConverterContextCreationLock = new object();
    /// <summary>
    /// Null tables and settings are replaced before the model is built; the settings are read
    /// through the initial-load store.
    /// </summary>
    public CalculatorWindowContext(AppType appType, IStore store, IStore initialLoadStore, TableCache tables, Settings settings)
      : base(appType, GlobalCalculatorSettings.G.CustomTabOrder) {
      tables = tables ?? new TableCache();
      settings = settings ?? CreateSettings(initialLoadStore, tables);
      _InitialLoadStore = initialLoadStore;
      CommonDebug.RegisterWJAssemblyContainingType(typeof(CalculatorWindowContext));
      _WindowModel = new CalculatorWindowModel(store, initialLoadStore, settings, tables, _ => { CheckLoadReadiness(); });
      AppEnvironment.AppType = appType;
      _ = GlobalCalculatorSettings.G.CustomTabOrder;
      // The synchronizer is stored only if it has not already notified this target during
      // construction. This lets CheckLoadReadiness reach a synchronizer that is still pending.
      var loadSynchronizer = new LoadSynchronizer(this, true);
      if (loadSynchronizer.HaveNotifiedTarget == false) LoadSynchronizer = loadSynchronizer;
    }

    /// <summary>
    /// Order matters: the model reloads first, then the cached context is cleared so the next
    /// CalculatorContext access builds a fresh one, on which ReloadFromDB is called.
    /// </summary>
    public void HandleDataReload() {
      GetWindowModel().HandleDataReload();
      _CalculatorContext = null;
      CalculatorContext.ReloadFromDB();
    }
    /// <summary>
    /// Created on first read through LockAdditions.GetOrCreate with its own lock. The setter
    /// replaces the instance without taking the lock.
    /// </summary>
    internal CalculatorContext CalculatorContext {
      get {
        return LockAdditions.GetOrCreate(() => _CalculatorContext, _CalculatorContextLock, () => {
          _CalculatorContext = CalculatorContext.New(this);
        });
      }
      set {
        _CalculatorContext = value;
      }
    }
    /// <summary>
    /// Creating the unit converter reads CalculatorContext, so it can also create the calculator
    /// context.
    /// </summary>
    internal UnitConverterContext UnitConverterContext {
      get {
        return LockAdditions.GetOrCreate(() => _UnitConverterContext, _UnitConverterContextCreationLock, () => {
          _UnitConverterContext = UnitConverterContext.New(CalculatorContext);
        });
      }
      set {
        _UnitConverterContext = value;
      }
    }
    public void CheckLoadReadiness() { LoadSynchronizer?.CheckLoadReadiness(); }
    /// <summary>
    /// Requesting the content element forces the unit converter context to be created ahead of use.
    /// </summary>
    public void WarmupUnitConverterContext() { UnitConverterContext.GetContentElement(); }
    public CalculatorWindowModel GetWindowModel() { return _WindowModel; }
    UserExpressionStore IGetExpressionStore.GetExpressionStore() { return this.GetExpressionStoreViaWM(); }
    public IStore GetStore() { return this.GetStoreViaWM(); }    
    /// <summary>
    /// Yields the initial-load store only when it implements IGetStore, then always the current
    /// operating system. Once SynchronizerSaysReady clears _InitialLoadStore, only the operating
    /// system remains.
    /// </summary>
    public IEnumerable<IGetStore> GetStoresNeededForLoad() {
      var initialLoadStore = _InitialLoadStore as IGetStore;
      if (initialLoadStore != null) yield return initialLoadStore;
      yield return WJOperatingSystem.Current;
    }
    public void LoadSettingsIfNeeded() {
      var settings = this.GetSettingsViaWM();
      if (settings.HaveLoaded == false) {
        this.LoadSettingsViaWM(false, settings);
      }
    }
    /// <summary>
    /// Loads settings if needed, releases the initial store, and tells the model and app type that
    /// the window is ready. It then drops the synchronizer, so CheckLoadReadiness no longer does
    /// anything. Finally it posts WindowContextLoaded, with the queue flag chosen per platform.
    /// </summary>
    public void SynchronizerSaysReady() {
      LoadSettingsIfNeeded();
      _InitialLoadStore = null;
      _WindowModel.ReadyToShow();
      AppType.Current.WindowContextIsLoaded(this);
      LoadSynchronizer = null;
      var getNotificationQueue = WJOperatingSystem.Current.IOSMacDroidWindowsTest(false, true, false, true, false);
      WJNotificationCenter.DefaultCenter.Post(NotificationKey.WindowContextLoaded, this, null, getNotificationQueue);
    }
  }
  public static class CalculatorWindowContexts {
    /// <summary>
    /// The casts let callers pass interface-typed arguments. A table cache of another type becomes
    /// null, which the constructor replaces with a new cache.
    /// </summary>
    public static CalculatorWindowContext CreateCasting(IStore autosaveStore, IStore initialLoadStore, ITableCache tables, DictionaryOperationTarget mainSettings) {
      var tableCache = tables as TableCache;
      var settings = mainSettings.Cast<DictionaryOperationTarget, Settings>();
      return Create(autosaveStore, initialLoadStore, tableCache, settings);
    }
    /// <summary>
    /// Omitting settings makes the constructor create them from initialLoadStore.
    /// </summary>
    public static CalculatorWindowContext Create(IStore autosaveStore, IStore initialLoadStore, TableCache tables, Settings settings = null) {
      var calcWindowContext = new CalculatorWindowContext(AppType.Current, autosaveStore, initialLoadStore, tables, settings);
      return calcWindowContext;
    }
  }
}
