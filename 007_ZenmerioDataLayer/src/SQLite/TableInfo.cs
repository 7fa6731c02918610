using Zenmerio.Common;


using SQLitePCL;

namespace Zenmerio.DataLayer.SQLite
{
    /// <summary>
    /// Key/value tables hold one key and one value column. Default tables hold a key plus any
    /// number of named columns.
    /// </summary>
    public enum TableType
    {
        Default,
        KeyValue,
    }
    /// <summary>
    /// Only New and Dirty entries produce a statement when saving. Clean and Unloaded entries are
    /// skipped.
    /// </summary>
    public enum SyncState
    {
        Unloaded,
        Clean,
        Dirty,
        New,
    }
    public enum TableColumnType
    {
        StringType,
        IntegerType,
        IntegerPrimaryKeyType,
        FloatType,
        DoubleType,
        BooleanType,
    }
    public enum ValueSetType
    {
        User,
        Load,
    }
    /// <summary>
    /// Base for table descriptions. Subclasses supply the column list and the table type.
    /// </summary>
    public abstract class TableInfo
    {
        public TableInfo(string name)
        {
            _Name = name;
        }
        public string GetName() { return _Name; }
        protected string _Name { get; set; }
        public string GetLoadString()
        {
            string name = GetName();
            // The table name is joined into the SQL text unquoted, so it must be a valid SQLite
            // identifier.
            string str = "SELECT * FROM " + name;
            return str;
        }
        public abstract string GetColumnCreationString();
        public virtual string GetDeleteAllRowsString()
        {
            string name = GetName();
            string str = "DELETE FROM " + name;
            return str;
        }
        public virtual void DeleteAllRows(ISQLiteConnection connection)
        {
            string str = GetDeleteAllRowsString();
            SQLiteHelper.ExecuteSQLiteStatement(connection, str);
        }
        public virtual string GetCreationString()
        {
            string name = GetName();
            string text = GetColumnCreationString();
            // IF NOT EXISTS lets this run on every start without failing on an existing table. An
            // existing table keeps its old columns.
            string str = "CREATE TABLE IF NOT EXISTS " + name + " ( \n" + text + ")";
            return str;
        }
        public virtual void CreateInDB(ISQLiteConnection connection)
        {
            string str = GetCreationString();
            SQLiteHelper.ExecuteSQLiteStatement(connection, str);
        }
        public abstract TableType GetTableType();
    }
}
