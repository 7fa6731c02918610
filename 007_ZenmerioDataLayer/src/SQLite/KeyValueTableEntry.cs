/*
 * Stores a string payload under a string key in a two-column key/value table. It builds the insert
 * and update statements that TableEntry.UpdateDBStatement picks for New and Dirty entries. Key and
 * value are bound as parameters, and only the table name is joined into the SQL text.
 */
using Zenmerio.Common;


using SQLitePCL;

namespace Zenmerio.DataLayer.SQLite
{
    public class KeyValueTableEntry : TableEntry<string>
    {
        public KeyValueTableEntry() { }
        public KeyValueTableEntry(string key,
                        string payload = null,
                        int id = -1,
                        SyncState state = SyncState.New)
            : base(key, payload, id, state)
        {}

        public override ISQLiteStatement InsertIntoDBStatement(SQLitePCL.ISQLiteConnection connection,
                                                               TableInfo info)
        {
            string name = info.GetName();
            string key = Key;
            string value = Payload;

            string queryStr = "INSERT INTO " + name
                     + " (key, value) "
                    + " VALUES(?, ?)";

            ISQLiteStatement statement = connection.Prepare(queryStr);
            // Parameter 1 is the key and parameter 2 the value, matching the column order (key,
            // value) in the INSERT.
            statement.Bind(1, key);
            statement.Bind(2, value);
            return statement;
        }

        public override ISQLiteStatement ReplaceInDBStatement(SQLitePCL.ISQLiteConnection connection,
                                                              TableInfo info)
        {
            string name = info.GetName();
            string key = Key;
            string value = Payload;

            string queryStr = "UPDATE " + name
                     + " SET value = ? WHERE key = ?";

            ISQLiteStatement statement = connection.Prepare(queryStr);
            // The order is reversed from the insert: the value fills the SET placeholder first and
            // the key fills the WHERE placeholder second.
            statement.Bind(1, value);
            statement.Bind(2, key);
            return statement;
        }
    }
}
