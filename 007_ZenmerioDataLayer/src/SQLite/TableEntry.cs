/*
 * Defines the generic entry base class, which holds a key, an ID, a payload and a sync state. It
 * also defines a dictionary-payload entry that maps its payload onto a table's columns.
 * UpdateDBStatement reads the sync state to choose between the subclass's insert and update
 * statement builders, then marks the entry Clean. DefaultTableEntry builds its SQL from the column
 * list of a DefaultTableInfo and binds payload values by position in that same column order.
 */
using System.Collections.Generic;

using Zenmerio.Common;


using SQLitePCL;
using Zenmerio.DataLayer.SQLite;

namespace Zenmerio.DataLayer.SQLite
{
    //a single entry in a table, containing a key and a set of values
    public class DefaultTableEntry : TableEntry<Dictionary<string, object>>
    {
        public DefaultTableEntry() { }
        
        public DefaultTableEntry(string key,
                         Dictionary<string, object> payload = null,
                         int id = -1,
                         SyncState state = SyncState.New)
            : base(key, payload, id, state)
        {}

        /// <summary>
        /// The ID comes directly before "key:" with no space between them. For example, ID 5 with
        /// key "a" and payload {x: 1} gives "5key:a   (x, 1)\n".
        /// </summary>
        public override string ToString()
        {
            string str = ID.ToString() + "key:" + Key + " ";
            Dictionary<string, object> payload = Payload;
            foreach(var pair in payload)
            {
                str += "  (" + pair.Key + ", " + pair.Value + ")\n";
            }
            return str;
        }


        /// <summary>
        /// For inserts only, the key is bound at index 1, and each column's payload value is bound
        /// at the following indexes in column order. With columns a and b, an insert binds key→1,
        /// a→2, b→3, and an update binds a→1, b→2. A column that is missing from the payload is
        /// bound as null, because TryGetValue leaves value at its default.
        /// </summary>
        public void BindSQLiteStatement(ISQLiteStatement statement,
                                        IEnumerable<TableColumnInfo> columns,
                                        bool isInsert)
        {
            int id = ID;
            int index = 1;
            if (isInsert)
            {
                string key = Key;
                statement.Bind(1, key);
                ++index;
            }
            Dictionary<string, object> payload = Payload;
            foreach(TableColumnInfo info in columns)
            { 
                string name = info.ColumnName;

                object value;
                payload.TryGetValue(name, out value);

                statement.Bind(index,  value);
                ++index;
            }
        }

        /// <summary>
        /// This indexes the Dictionary directly, so it throws KeyNotFoundException when the payload
        /// has no such key.
        /// </summary>
        public object this[string key]
        {
            get {
                Dictionary<string, object> payload = Payload;
                object val = payload[key];
                return val;
            }
        }
        /// <summary>
        /// Returns null when the value is not a string; a missing key still throws through the
        /// indexer.
        /// </summary>
        public string StringForKey(string key)
        {
            object val = this[key];
            return val as string;
        }

        public override ISQLiteStatement InsertIntoDBStatement(SQLitePCL.ISQLiteConnection connection,
                                                               TableInfo info)
        {
            DefaultTableInfo defaultInfo = info as DefaultTableInfo;
            List<TableColumnInfo> columns = defaultInfo.Columns;

            string columnNamesWithoutID = ListAdditions.ToCommaSeparatedList(columns,
                                                                             (TableColumnInfo columnInfo) => columnInfo.ColumnName);

            string columnAssignments = ListAdditions.ToCommaSeparatedList(columns,
                                                                          (TableColumnInfo columnInfo) => "@" + columnInfo.ColumnName);

            string name = info.GetName();

            string queryStr = "INSERT INTO " + name + "(key, " + columnNamesWithoutID + ") \nVALUES " +
                        "(@key, " + columnAssignments + ");";

            ISQLiteStatement statement = connection.Prepare(queryStr);
            BindSQLiteStatement(statement, columns, true);
            return statement;
        }

        public override ISQLiteStatement ReplaceInDBStatement(SQLitePCL.ISQLiteConnection connection,
                                                              TableInfo info)
        {
            DefaultTableInfo defaultInfo = info as DefaultTableInfo;
            List<TableColumnInfo> columns = defaultInfo.Columns;
            string table = defaultInfo.GetName();
            string key = Key;
            string columnNameAssignments = ListAdditions.ToCommaSeparatedList(columns,
                                                                              (TableColumnInfo columnInfo) => 
                                                                              columnInfo.ColumnName + "=?");


            // Example: columns a and b with ID 5 give "UPDATE t SET a=?, b=? WHERE ID = '5'".
            // A row with no ID set is found by its key instead.
            bool hasID = ID != -1;
            string queryStr = "UPDATE " + table + " " +
                "SET " + columnNameAssignments +
                (hasID ? " WHERE ID = '" + ID + "'" : " WHERE key = ?");

            ISQLiteStatement statement = connection.Prepare(queryStr);
            BindSQLiteStatement(statement, columns, false);
            if (!hasID)
            {
                // The key takes the slot after the n column values, so with two columns it is
                // bound at index 3.
                statement.Bind(columns.Count + 1, key);
            }
            return statement;
        }
    }
}

namespace Zenmerio.DataLayer
{
    public abstract class TableEntry <TPayload>
    {
        /// <summary>
        /// ID defaults to -1, which ReplaceInDBStatement reads as having no ID. The state defaults
        /// to New, so a fresh entry is inserted on its next update.
        /// </summary>
        public TableEntry(string key,
                         TPayload payload = default(TPayload),
                         int id = -1,
                         SyncState state = SyncState.New)
        {
            Key = key;
            ID = id;
            Payload = payload;
            SyncState = state;
        }
        public TableEntry() { }

        public virtual SyncState SyncState { get; set; }

		public string Key { get; set; }

		public virtual int ID { get; set; }

        public TPayload Payload { get; set; }

        public abstract ISQLiteStatement InsertIntoDBStatement(SQLitePCL.ISQLiteConnection connection,
                                                               TableInfo info);

        public abstract ISQLiteStatement ReplaceInDBStatement(SQLitePCL.ISQLiteConnection connection,
                                                              TableInfo info);

        private void DebugLogStatement(ISQLiteStatement statement)
        {
            object first = statement[0];
            object second = statement[1];
        }

        /// <summary>
        /// Copies every property from otherEntry. Payload is assigned by reference, so a
        /// reference-type payload such as a dictionary ends up shared by both entries.
        /// </summary>
        public virtual void BecomeClone(TableEntry <TPayload> otherEntry)
        {
            Key = otherEntry.Key;
            ID = otherEntry.ID;
            Payload = otherEntry.Payload;
            SyncState = otherEntry.SyncState;
        }

        /// <summary>
        /// Returns null for Clean and Unloaded entries, so callers must check before running the
        /// statement. A New entry leads to an insert and a Dirty entry to an update, both built by
        /// the subclass.
        /// </summary>
        public ISQLiteStatement UpdateDBStatement(SQLitePCL.ISQLiteConnection connection, TableInfo info)
        {
            SyncState state = SyncState;

            ISQLiteStatement statement = null;
            switch (state)
            {
                case SyncState.Clean:
                    break;
                case SyncState.Unloaded:
                    break;
                case SyncState.New:
                    statement = InsertIntoDBStatement(connection, info);
                    break;
                case SyncState.Dirty:
                    statement = ReplaceInDBStatement(connection, info);
                    break;
            }
            // The state becomes Clean as soon as the statement is prepared, before it runs. If
            // the transaction rolls back, Table.Save puts it back to New or Dirty.
            SyncState = SyncState.Clean;
            return statement;
        }
    }
}
