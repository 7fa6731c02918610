/*
 * Declares the enums used across the SQLite layer. SyncState decides which statement
 * TableEntry.UpdateDBStatement builds: New inserts and Dirty updates.
 */
using Zenmerio.Common;


using SQLitePCL;

namespace Zenmerio.DataLayer.SQLite
{
    public enum TableType
    {
        Default,
        KeyValue,
    }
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
}
