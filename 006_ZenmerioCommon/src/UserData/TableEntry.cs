/*
 * Models one row of a SQLite-backed table: a key, an ID, a sync state and a payload. The payload
 * is kept as a GenericAttribute and converted to and from its SQLite form by subclass getters and
 * setters. The sync state decides which statement UpdateDBStatement prepares, after which the
 * entry counts as clean.
 */
using SyncState = Zenmerio.DataLayer.SQLite.SyncState;
using SQLitePCL;

namespace Zenmerio.Common.UserData
{
    public abstract class TableEntry<TSQLitePayload, TId>
    {
        #region Abstract Methods
        public virtual SyncState SyncState { get; set; }
        public abstract TSQLitePayload OldSQLiteGetter(GenericAttribute payload);
        public abstract GenericAttribute SQLiteSetter(TSQLitePayload payload);
        public abstract TSQLitePayload SQLiteGetter(GenericAttribute payload);
        public abstract System.Collections.Generic.Dictionary<string, object> GetPayloadDictionary();
        #endregion

        private TId __ID = default(TId);

        public string Key { get; set; }
        public virtual TId ID { get { return __ID; } set { __ID = value; } }
        /// <summary>
        /// Not cached: every read converts Payload through SQLiteGetter, and every write replaces
        /// Payload with SQLiteSetter's result.
        /// </summary>
        public TSQLitePayload SQLitePayload { get { GenericAttribute payload = Payload; return SQLiteGetter(payload); } set { GenericAttribute payload = SQLiteSetter(value); Payload = payload; } }
        public TSQLitePayload OldSQLitePayload { get { GenericAttribute payload = Payload; return OldSQLiteGetter(payload); } }
        public virtual GenericAttribute Payload { get; set; }
        #region File I/O

        public abstract TOutput Accept<TOutput>(ITableEntryVisitor<TOutput> visitor);
        public abstract string EncodePayload();
        public abstract void LoadFilePayload(object payload);

        #endregion

        /// <summary>
        /// Setting SQLitePayload here calls the subclass's SQLiteSetter before the subclass
        /// constructor body has run.
        /// </summary>
        protected TableEntry(string key, TSQLitePayload sqlitePayload, TId id, SyncState state = SyncState.New)
        {
            Key = key;
            ID = id;
            SQLitePayload = sqlitePayload;
            SyncState = state;
        }

        public TableEntry() { }

        #region Cloning
        /// <summary>
        /// Copies key, ID and sync state, and sets the payload to the result of CloneAttribute on
        /// otherEntry's payload. A null payload on otherEntry throws NullReferenceException.
        /// </summary>
        public virtual void BecomeClone(TableEntry<TSQLitePayload, TId> otherEntry)
        {
            Key = otherEntry.Key;
            ID = otherEntry.ID;
            this.Payload = otherEntry.Payload.CloneAttribute();
            this.SyncState = otherEntry.SyncState;
        }




        #endregion

        #region SQLite
        public abstract ISQLiteStatement InsertIntoDBStatement(ISQLiteConnection connection, TableInfo<TId> info);

        public abstract ISQLiteStatement ReplaceInDBStatement(ISQLiteConnection connection, TableInfo<TId> info);

        /// <summary>
        /// New entries get an insert and Dirty ones a replace. Clean, Unloaded and any other state
        /// give null, so callers must handle getting no statement.
        /// </summary>
        public ISQLiteStatement UpdateDBStatement(ISQLiteConnection connection, TableInfo<TId> info)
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
        #endregion

    }

    public static class TableEntryAddtions
    {
        /// <summary>
        /// True when the entry, its payload or the payload's object is null.
        /// </summary>
        public static bool IsNullOrHasNullPayload<TSQLitePayload, TId>(this TableEntry<TSQLitePayload, TId> entry)
        {
            bool returnMe = true;

            if (entry != null)
            {
                if (entry.Payload != null)
                {
                    if (entry.Payload.PayloadObject != null)
                    {
                        returnMe = false;
                    }
                }
            }

            return returnMe;
        }



    }
}
