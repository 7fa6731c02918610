/*
 * Keeps one in-memory object per SQLite table the calculator uses and fills tables from
 * calculator.db when they are requested. Key-value tables are looked up by name in a shared
 * dictionary, guarded by a per-name lock from TableGetterLocks plus a lock on the dictionary
 * itself. The quantities, page and subject tables are typed tables with fixed column lists, each
 * held in its own static property. Load calls Create and then LoadExisting on a fresh connection,
 * under the same "calculator.db" lock name that CalculatorSQLiteHelper uses for saving.
 */
using System.Collections.Generic;
using System.Linq;
using SQLitePCL;
using Zenmerio.DataLayer.SQLite;
using Zenmerio.Common.UserData;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core
{
    public static class SQLiteTables
    {
        #region loading
        /// <summary>
        /// Skips all database work when the table reports no unloaded rows or when no platform
        /// connection getter is set; in that case the table is returned without any rows being
        /// read.
        /// </summary>
        private static void Load(ITable table)
        {
            CommonDebug.RecordOperation("Loading", table);
            if (table.CouldHaveUnloadedRows)
            {
                if (CalculatorSQLiteHelper.CanOpenSQLiteConnection)
                {
                    // This is the name LockObjectForDefaultConnection uses, so loads and
                    // CalculatorSQLiteHelper.Save ask for the same named lock.
                    var lockObject = StaticNamedLock.NamedObject("calculator.db");
                    lock (lockObject)
                    {
                        using (var connection = CalculatorSQLiteHelper.NewConnection)
                        {
                            // Create and LoadExisting share one connection, which is disposed as
                            // soon as both finish and before the lock is released.
                            table.Create(connection);
                            table.LoadExisting(connection, string.Empty);
                        }
                    }
                }
            }
        }
        #endregion

        #region key-value tables
        #region members
        private static KeyValueTable _MiscTable { get; set; }

        private static KeyValueTable _GuessMyFunctionGameTable { get; set; }

        private static KeyValueTable _StatsTable { get; set; }


        /// <summary>
        /// Cached key-value tables by name, filled only by GetKeyValueTable after a table has been
        /// through Load.
        /// </summary>
        private static Dictionary<string, KeyValueTable> _KeyValueTables;

        private static readonly object _KeyValueTablesLock = new object();

        private static Dictionary<string, KeyValueTable> KeyValueTables
        {
            get
            {
                // Lazy creation takes its own lock, so only one dictionary is ever built.
                lock (_KeyValueTablesLock)
                {
                    if (_KeyValueTables == null)
                    {
                        _KeyValueTables = new Dictionary<string, KeyValueTable>();
                    }
                    return _KeyValueTables;
                }
            }
        }

        public static KeyValueTable GetKeyValueTable(string tableName)
        {
            var tables = KeyValueTables;
            var locks = TableGetterLocks;

            // The lock is per table name, so loading one table does not block getters for other
            // names. Reads and writes of the shared dictionary take the dictionary's own lock.
            lock (locks.NamedObject(tableName))
            {
                KeyValueTable cached;
                bool found;
                lock (tables)
                {
                    found = tables.TryGetValue(tableName, out cached);
                }
                // Example: two threads ask for "Misc" at once. The first misses, builds, loads and
                // stores the table, while the second waits on the "Misc" name lock and then finds
                // the cached instance, so only one load happens per name.
                if (found)
                {
                    return cached;
                }
                else
                {
                    // The table is loaded before it is added to the dictionary, so any cached
                    // entry has already been through Load.
                    var table = new KeyValueTable(tableName);
                    Load(table);
                    lock (tables)
                    {
                        tables[tableName] = table;
                    }
                    return table;
                }
            }
        }

        /// <summary>
        /// These getters only fix a table name; each name maps to one cached KeyValueTable that is
        /// shared by all callers.
        /// </summary>
        public static KeyValueTable GetMiscTable()
        {
            var tableName = "Misc";
            var result = GetKeyValueTable(tableName);
            return result;
        }

        public static KeyValueTable GetGuessMyFunctionGameTable()
        {
            var tableName = "GuessMyFunctionGame";
            var result = GetKeyValueTable(tableName);
            return result;
        }

        public static KeyValueTable GetUserEquationsTable()
        {
            var tableName = "UserEquation";
            var result = GetKeyValueTable(tableName);
            return result;
        }

        public static KeyValueTable GetStatsTable()
        {
            var tableName = "Stats";
            var result = GetKeyValueTable(tableName);
            return result;
        } 
        #endregion
        #endregion

        #region quantities table (tuples of unit names)
        #region members
        private static IntTableInfo NewQuantitiesTableInfo()
        {
            var firstColumnName = "leftunit";
            var secondColumnName = "rightunit";
            var info1 = new TableColumnInfo(firstColumnName, TableColumnType.StringType);
            var info2 = new TableColumnInfo(secondColumnName, TableColumnType.StringType);
            var tableName = "selectedQuantities";
            var result = new IntTableInfo(tableName, new TableColumnInfo[] { info1, info2 });
            return result;
        }

        private static DefaultTable<int> NewQuantitiesTable()
        {
            var info = NewQuantitiesTableInfo();
            var result = new DefaultTable<int>(info);
            return result;
        }

        private static DefaultTable<int> _QuantitiesTable { get; set; }

        /// <summary>
        /// Created and loaded on the first call, then returned as is on later calls.
        /// </summary>
        public static DefaultTable<int> GetQuantitiesTable()
        {
            if (_QuantitiesTable == null)
            {
                _QuantitiesTable = NewQuantitiesTable();
                Load(_QuantitiesTable);
            }
            return _QuantitiesTable;
        } 

        #endregion
        #endregion

        #region Binary Page Doc Table
        #region members
        /// <summary>
        /// Column order is the order passed to IntTableInfo: PageCategoryID, Description,
        /// Sequence, Html.
        /// </summary>
        private static IntTableInfo NewPageTableInfo()
        {
            var firstColumnName = "PageCategoryID";
            var secondColumnName = "Description";
            var thirdColumnName = "Sequence";
            var fourthColumnName = "Html";
            var info1 = new TableColumnInfo(firstColumnName, TableColumnType.IntegerType);
            var info2 = new TableColumnInfo(secondColumnName, TableColumnType.StringType);
            var info3 = new TableColumnInfo(thirdColumnName, TableColumnType.IntegerType);
            var info4 = new TableColumnInfo(fourthColumnName, TableColumnType.StringType);
            var tableName = "Page";
            var result = new IntTableInfo(tableName, new TableColumnInfo[] { info1, info2, info3, info4 });
            return result;
        }

        private static DefaultTable<int> NewPageTable()
        {
            var info = NewPageTableInfo();
            var result = new DefaultTable<int>(info);
            return result;
        }

        private static DefaultTable<int> _PageTable { get; set; }

        /// <summary>
        /// Created on the first call but never passed to Load here, so this getter does not read
        /// its rows from calculator.db.
        /// </summary>
        public static DefaultTable<int> GetPageTable()
        {
            if (_PageTable == null)
            {
                _PageTable = NewPageTable();
            }
            return _PageTable;
        } 
        #endregion
        #endregion 

        #region Binary Subject Table
        #region members
        private static IntTableInfo NewSubjectTableInfo()
        {
            var tableName = "PageCategory";
            var firstColumnName = "ParentID";
            var secondColumnName = "Description";
            var thirdColumnName = "Sequence";
            var info1 = new TableColumnInfo(firstColumnName, TableColumnType.IntegerType);
            var info2 = new TableColumnInfo(secondColumnName, TableColumnType.StringType);
            var info3 = new TableColumnInfo(thirdColumnName, TableColumnType.IntegerType);
            var result = new IntTableInfo(tableName, new TableColumnInfo[] { info1, info2, info3 });
            return result;
        }

        private static DefaultTable<int> NewSubjectTable()
        {
            var info = NewSubjectTableInfo();
            var result = new DefaultTable<int>(info);
            return result;
        }

        private static DefaultTable<int> _SubjectTable { get; set; }

        /// <summary>
        /// Like the page table, built lazily without a Load call.
        /// </summary>
        public static DefaultTable<int> GetSubjectTable()
        {
            if (_SubjectTable == null)
            {
                _SubjectTable = NewSubjectTable();
            }
            return _SubjectTable;
        } 
        #endregion
        #endregion

        /// <summary>
        /// Steps the statement once and returns its DataCount, which in SQLite is the number of
        /// columns in the current result row, or zero when there is no row.
        /// </summary>
        public static int GetTableNames(ISQLiteConnection connection)
        {
            var statement = connection.Prepare("SELECT * from sqlite_master");
            var all = statement.Step();
            var count = statement.DataCount;
            for (var x = 0; x < count; x++)
            {
                var stuff = statement[x];
            }
            return count;
        }

        #region table getter optimization
        /// <summary>
        /// A single shared instance that hands out one lock object per table name to
        /// GetKeyValueTable; as a static field initializer it is set when the class is initialized.
        /// </summary>
        public static NamedLock TableGetterLocks = new NamedLock();
        #endregion
    }
}
