/*
 * Loads and saves TableSettings through the Tables key-value table of a window's model.
 */
namespace Zenmerio.Calculator.Core
{
	public static class TableSettingsAdditions
	{
		public static void LoadWithWindowModelSource(this TableSettings ts, IGetWindowModel window)
		{
			var tables = window.GetTablesViaWM();
			var table = tables.GetKeyValueTable("Tables", window.GetWindowModel());
			ts.LoadFromTable(table);
		}

		public static void SaveWithWindowModelSource(this TableSettings ts, IGetWindowModel window, bool toStore)
		{
			var tables = window.GetTablesViaWM();
			var table = tables.GetKeyValueTable("Tables", window.GetWindowModel(), false);
			ts.SaveToTable(table, true);
			// With toStore false, the table is filled but the window's SaveTables is not called.
			if (toStore) {
				window.SaveTables();
			}
		}
	}
}
