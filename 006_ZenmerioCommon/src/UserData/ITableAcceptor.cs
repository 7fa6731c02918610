namespace Zenmerio.Common.UserData
{
    /// <summary>
    /// Receives a table with its payload, entry and id types known.
    /// </summary>
    public interface ITableAcceptor
    {
        void Accept<TSQLitePayload, TEntry, TId>(Table<TSQLitePayload, TEntry, TId> table, object data)
            where TEntry : TableEntry<TSQLitePayload, TId>, new();
    }
}
