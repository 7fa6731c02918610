/*
 * Writes values through SQLite key-value and default tables into a file in a temporary folder made
 * for each test, then checks what a fresh load reads back after saves, repeated sets, a write lock
 * held by a second connection, and a replaced connection getter. Open gives a new connection to
 * the same test.db on every call. Reload reads through a new table object, so the assertions see
 * what reached the file and not the table's memory. Dispose clears the static ConnectionGetter,
 * which one test sets, and removes the folder. Two tests call helpers directly: list quoting and
 * list merging.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SQLitePCL;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Common.UserData;
using Zenmerio.DataLayer.SQLite;

namespace Zenmerio.Tests.Data {
	// One class, so the tests that set the static connection getter never run side by side.
	public class SQLiteTableTests : IDisposable {
		/// <summary>
		/// A new GUID for each instance, so every test writes its own test.db and none sees
		/// another's rows.
		/// </summary>
		readonly string _Folder = Path.Combine(Path.GetTempPath(), "zenmerio-sqlite-" + Guid.NewGuid().ToString("N"));

		public SQLiteTableTests() {
			Directory.CreateDirectory(_Folder);
		}

		public void Dispose() {
			CalculatorSQLiteHelper.ConnectionGetter = null;
			// An IOException from the delete is swallowed, so a folder that cannot be removed does
			// not fail the test.
			try { Directory.Delete(_Folder, true); } catch (IOException) { }
		}

		ISQLiteConnection Open() => new SQLiteConnection(Path.Combine(_Folder, "test.db"));

		static KeyValueTable Reload(ISQLiteConnection connection, string name) {
			var table = new KeyValueTable(name);
			// A new table object loaded from the connection, so the values it returns come from
			// the file and not from the table that saved them.
			table.LoadExisting(connection, string.Empty);
			return table;
		}

		[Fact]
		public void KeyValueTableSavesRowsToAFileAndLoadsThemBack() {
			var date = new DateTime(2020, 2, 29, 13, 14, 15);
			using (var connection = Open()) {
				var table = new KeyValueTable("Misc");
				table.Create(connection);
				table.SetString("AngleMode", "degrees");
				table.SetInteger("Digits", 12);
				table.SetBool("Fractions", true);
				// 0.1 + 0.2 is not exactly 0.3, so comparing the same sum checks that the double
				// comes back bit for bit.
				table.SetDouble("Zoom", 0.1 + 0.2);
				table.SetDate("Updated", date);
				table.Save(connection);
			}
			using (var connection = Open()) {
				var loaded = Reload(connection, "Misc");
				Assert.Equal(5, loaded.RowCount());
				Assert.Equal("degrees", loaded.StringForKey("AngleMode"));
				Assert.Equal(12, loaded.IntForKey("Digits", -1));
				Assert.True(loaded.BoolForKey("Fractions", false));
				Assert.Equal(0.1 + 0.2, loaded.DoubleForKey("Zoom", 0));
				Assert.Equal(date, loaded.DateTimeForKey("Updated", DateTime.MinValue));
				// "Missing" was never set, so the default argument, 7, comes back.
				Assert.Equal(7, loaded.IntForKey("Missing", 7));
			}
		}

		[Fact]
		public void TextSetAsColumnTextComesBackAsJson() {
			using (var connection = Open()) {
				var table = new KeyValueTable("UserEquation");
				table.Create(connection);
				table.UserSetString("[{\"Text\":\"x^2\",\"On\":true}]", "y_x");
				table.Save(connection);
				var data = Reload(connection, "UserEquation").TryGetSQLitePayloadForKey("y_x");
				Assert.Equal("[{\"Text\":\"x^2\",\"On\":true}]", data);
			}
		}

		[Fact]
		public void ValueChangedBeforeTheFirstSaveIsStillInserted() {
			using (var connection = Open()) {
				var table = new KeyValueTable("Misc");
				table.Create(connection);
				table.SetString("Key", "first");
				// Both sets come before the first Save, and the reload still finds one row holding
				// the later value.
				table.SetString("Key", "second");
				table.Save(connection);
				Assert.Equal("second", Reload(connection, "Misc").StringForKey("Key"));
			}
		}

		[Fact]
		public void ValueChangedAfterSavingUpdatesTheRow() {
			using (var connection = Open()) {
				var table = new KeyValueTable("Misc");
				table.Create(connection);
				table.SetInteger("Count", 1);
				table.SetInteger("Other", 5);
				table.Save(connection);
				table.SetInteger("Count", 2);
				table.Save(connection);
				var loaded = Reload(connection, "Misc");
				// Still two rows: the second Save updates Count in place instead of inserting it
				// again.
				Assert.Equal(2, loaded.RowCount());
				Assert.Equal(2, loaded.IntForKey("Count"));
				Assert.Equal(5, loaded.IntForKey("Other"));
			}
		}

		[Fact]
		public void ChangesNotSavedWhileAnotherConnectionWritesAreSavedNextTime() {
			using (var connection = Open()) {
				var table = new KeyValueTable("Misc");
				table.Create(connection);
				table.SetString("Angle", "degrees");
				table.Save(connection);
				using (var other = Open()) {
					// BEGIN IMMEDIATE takes the write lock for the other connection while its
					// transaction stays open.
					using (var begin = other.Prepare("BEGIN IMMEDIATE")) {
						Assert.Equal(SQLiteResult.DONE, begin.Step());
					}
					table.SetString("Angle", "radians");
					table.SetString("Zoom", "2");
					// Made while the other connection holds the lock; the test needs both changes
					// to stay pending here.
					table.Save(connection);
				}
				// Disposing the other connection ended its transaction, so this Save writes Angle
				// and Zoom.
				table.Save(connection);
				var loaded = Reload(connection, "Misc");
				Assert.Equal(2, loaded.RowCount());
				Assert.Equal("radians", loaded.StringForKey("Angle"));
				Assert.Equal("2", loaded.StringForKey("Zoom"));
			}
		}

		[Fact]
		public void DefaultTableRowAddedThisSessionTakesASecondChange() {
			var info = new IntTableInfo("Units",
				new TableColumnInfo("leftunit", TableColumnType.StringType),
				new TableColumnInfo("count", TableColumnType.IntegerType));
			using (var connection = Open()) {
				var table = new DefaultTable<int>(info);
				table.Create(connection);
				table.UserSetValue(new Dictionary<string, object> { { "leftunit", "metre" }, { "count", 3 } }, "Length");
				table.Save(connection);
				table.UserSetValue(new Dictionary<string, object> { { "leftunit", "foot" }, { "count", 4 } }, "Length");
				table.Save(connection);
				var loaded = new DefaultTable<int>(info);
				loaded.LoadExisting(connection, string.Empty);
				Assert.Equal(1, loaded.RowCount());
				Assert.Equal("foot", loaded["Length"].StringForKey("leftunit"));
				Assert.Equal(4, Convert.ToInt32(loaded["Length"]["count"]));
				// The same ID after the reload shows that the second change updated the row added
				// this session.
				Assert.Equal(table["Length"].ID, loaded["Length"].ID);
			}
		}

		[Fact]
		public void CalculatorTablesUseTheRenamedUserDatabase() {
			// Every helper connection now opens the named file inside _Folder; Dispose sets the
			// getter back to null.
			CalculatorSQLiteHelper.ConnectionGetter = name => new SQLiteConnection(Path.Combine(_Folder, name));
			var name = "T" + Guid.NewGuid().ToString("N");
			var table = SQLiteTables.GetKeyValueTable(name);
			table.SetString("Equation", "x^2");
			table.Save();
			Assert.True(File.Exists(Path.Combine(_Folder, "calculator.db")));
			using (var connection = CalculatorSQLiteHelper.NewConnection) {
				Assert.Equal("x^2", Reload(connection, name).StringForKey("Equation"));
			}
		}

		[Fact]
		public void ListStringDoublesQuotes() {
			// Each item is put in single quotes with any quote inside doubled, and the items are
			// joined by ", ": it's becomes 'it''s'.
			Assert.Equal("'a', 'it''s'", SQLiteHelper.SQLiteListString(new[] { "a", "it's" }));
		}

		[Fact]
		public void MergeUpdatesMatchesDeletesTheMissingAndAddsTheNew() {
			var log = new List<string>();
			new List<KeyValueTableEntry> { new KeyValueTableEntry("a"), new KeyValueTableEntry("b") }.Merge(
				new[] { "b", "c" }, s => s.Key, m => m,
				delete: s => log.Add("delete " + s.Key),
				add: s => log.Add("add " + s.Key),
				update: (s, m) => { log.Add("update " + s.Key + " " + m); s.Key = m; });
			// b matches b and is updated; a has no match and is deleted; c's entry reaches update
			// with an empty Key, which update sets to c before add sees it.
			Assert.Equal(new[] { "update b b", "delete a", "update  c", "add c" }, log);
		}
	}
}
