/*
 * Provides a tabbed window context with its own calculator window model. One in-memory store
 * serves as both the autosave and initial-load store, alongside a new table cache. The given
 * settings are used when they are Settings; otherwise new settings are loaded from an empty table.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.DataLayer.UserData;
using System;

namespace Zenmerio.Calculator.Core.Contexts {
  public class TransformTheCatWindowContext : TabbedWindowContext, IGetWindowModel {
    public CalculatorWindowModel WindowModel { get; set; }
    public CalculatorWindowModel GetWindowModel() { return WindowModel; }
    public TransformTheCatWindowContext(TransformTheCatAppType app, DictionaryOperationTarget mainSettings) : base(app) {
      var settings = mainSettings as Settings ?? Settings.New(SettingsSetupTypes.LoadFromEmptyTable);
      var store = Stores.Memory();
      var tables = new TableCache();
      // Unlike CalculatorWindowContext, no readiness callback is supplied here.
      WindowModel = new CalculatorWindowModel(store, store, settings, tables, null, true);
    }
  }
}
