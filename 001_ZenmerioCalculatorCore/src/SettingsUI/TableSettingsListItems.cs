/*
 * Builds settings rows for a TableSettings object, each reading and writing one property through
 * getter and setter lambdas.
 */
using Zenmerio.Common.ListPick;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core.SettingsUI {
  internal static class TableSettingsListItems {
    /// <summary>
    /// Mode values map to and from list indexes by casting. Each change posts
    /// DidChangeTableSettings with the settings; the other rows post nothing.
    /// </summary>
    public static IListItem ModeRow(TableSettings ts) {
      var allModes = TableSettings.GetTableSettingsModeNames();

      return ListItems.KeyValue(
        ListPickModels.FromStrings(() => (int)ts.Mode,
                                   n => { ts.Mode = (TableSettings.TableSettingsMode)n; WJNotificationCenter.DefaultCenter.Post(NotificationKey.DidChangeTableSettings, ts); },
                                   "Mode",
                                   allModes));
    }
    /// <summary>
    /// The row count is entered as an integer limited to the range from 1 to GetMaxAllowedRows.
    /// </summary>
    public static IListItem NRowsRow(TableSettings ts) {
      var label = "Rows";
      var hint = "default is 111";
      var drawer = Zenmerio.Common.Graphics.TextWithHints.WidthShrinking(label, hint);

      return ListItems.Integer(() => ts.NRows,
                               n => ts.NRows = n,
                               drawer,
                               1,
                               TableSettings.GetMaxAllowedRows());
    }
    public static IListItem StartXRow(TableSettings ts) {
      return ListItems.Double(() => ts.StartX,
                              x => ts.StartX = x,
                              "Initial x", 5);
    }
    public static IListItem DXRow(TableSettings ts) {
      return ListItems.Double(() => ts.DX,
                              x => ts.DX = x,
                              "Delta x", 5);
    }
  }
}
