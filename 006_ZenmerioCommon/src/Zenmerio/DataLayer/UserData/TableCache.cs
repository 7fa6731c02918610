using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.UserData;
using TableColumnType = Zenmerio.DataLayer.SQLite.TableColumnType;
using ITable = Zenmerio.DataLayer.SQLite.ITable;

namespace Zenmerio.DataLayer.UserData
{
    /// <summary>
    /// Caches tables by name and records the URIs of stores already loaded, so a store's tables are
    /// loaded through InitialLoad only once unless ResetTestingPurposesOnly clears the record.
    /// </summary>
    public class TableCache : ITableCache
    {
        Dictionary<string, ITable> _AllTables {get;set;} = new Dictionary<string, ITable>();
        public List<Uri> LoadedUris {get;set;} = new List<Uri>();
        /// <summary>
        /// Per-table-name locks used by the private GetTable. The cache and LoadedUris are shared
        /// by every name, so GetTable also locks the cache while it loads or stores a table.
        /// </summary>
        NamedLock _LocalLocks = new NamedLock();
        public NamedLock TableGetterLocks = new NamedLock();


        public TableCache()
        {
        }

        public void LoadAllTablesFromStore(IStore store, Action<IStore> completion)
        {
            // A store whose URI is already recorded skips InitialLoad entirely; completion still
            // runs, synchronously, before this method returns.
            if (LoadedUris.Contains(store.GetUri()))
            {
                completion(store);
                return;
            }

            // Concat runs the URI recording first, so the caller's completion already sees the
            // store as loaded. The URI is only recorded if InitialLoad actually invokes this
            // callback.
            Action<IStore> actionWithLockRelease = new Action<IStore>(st => LoadedUris.Add(st.GetUri())).Concat(completion);

            store.InitialLoad(GetAllTables(), actionWithLockRelease);
        }

        /// <summary>
        /// LoadedUris and the locks are not copied, so the new cache has no store marked loaded
        /// even though it holds every table passed through CloneTable.
        /// </summary>
        public TableCache(TableCache other) : this()
        {
            Dictionary<string, ITable> otherTables = other.GetAllTables();
            foreach (string key in otherTables.Keys)
            {
                ITable table = otherTables[key].CloneTable();
                _AllTables[key] = table;
            }
        }

        /// <summary>
        /// Returns true only when Save is called and reports success; false when the store is null
        /// or saving is not due. Completion is never called for a null store.
        /// </summary>
        public bool SaveTables(IStore store, Action<IStore> completion = null, Predicate<ITable> whichTables = null)
        {
            bool result = false;
            Dictionary<string, ITable> tables;
            Dictionary<string, ITable> allTables = GetAllTables();
            if (whichTables == null)
            {
                // No filter means the live cache dictionary itself is handed on, not a copy.
                tables = allTables;
            }
            else
            {
                tables = new Dictionary<string, ITable> ();
                foreach (string key in allTables.Keys)
                {
                    ITable table = allTables[key];
                    if (whichTables(table))
                    {
                        tables[key] = table;
                    }
                }
            }

            if (store.ReturningNullCheck())
            {
                if (store.GetLoadState().ShouldSaveOnRequest())
                {
                    result = store.Save(tables, tables, completion);
                }
                else
                {
                    // Completion still runs when the load state does not ask for a save, so
                    // callers waiting on it continue; SafeInvoke tolerates a null completion.
                    completion.SafeInvoke(store);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the live dictionary; changes made through it change the cache.
        /// </summary>
        public Dictionary<string, ITable> GetAllTables()
        {
            return _AllTables;
        }

        /// <summary>
        /// Clearing LoadedUris as well means the next LoadAllTablesFromStore or GetTable goes back
        /// to the store.
        /// </summary>
        public void ResetTestingPurposesOnly()
        {
            GetAllTables()?.Clear();
            LoadedUris.Clear();
        }

        /// <summary>
        /// newTable runs only through GetOrCreate, under this name's lock, and only while the cache
        /// has no entry for tableName. It always starts from a fresh table built from the table
        /// info.
        /// </summary>
        TTable GetTable<TTable> (string tableName, Dictionary<string, ITable> cache, NamedLock locks, IGetStore store)
        {
            object lockObject = locks.NamedObject(tableName);
            Action newTable = () =>
            {
                ITable t = TableCache.GetTableInfo(tableName).FromInfo();

                if (store.ReturningNullCheck())
                {
                    IStore theStore = store.GetStore();
                    Dictionary<string, ITable> allTables = GetAllTables();
                    Uri theStoreUri = theStore?.GetUri();
                    // If we're loading the Store we want in this instance of running the app, it should already be in the dictionary
                    // (because the dictionary is static, the dictionary will stay around while the app is running.  So after
                    // loading the store once, the only time it should load a second time is if we switch databases.
                    // So, if we've already loaded it, we want to use the entry in the dictionary.
                    if (LoadedUris.Contains(theStoreUri))
                    {
                        // For a store already loaded, the fresh table t is cached as is and Load
                        // is not called.
                        if (!cache.ContainsKey(tableName))
                        {
                            cache[tableName] = t;
                        }

                        return;
                    }

                    // We load each table one-by-one so that we can account for the possibility that we switch
                    // our active data source/database during loading.
                    if (theStore != null)
                    {
                        theStore.Load(t, allTables);
                    }

                    // after we have done (or at least started) loading, mark the Uri as loaded
                    if (theStoreUri != null)
                    {
                        // From here on, every other table name for this store takes the
                        // already-loaded branch above.
                        LoadedUris.Add(theStoreUri);
                    }

                    if (!cache.ContainsKey(tableName))
                    {
                        cache[tableName] = t;
                    }
                    else
                    {
                        // This could happen (that there is already an entry in the dictionary with key tableName) in the following case:
                        //
                        // 1. We begin computing (in a background thread) a value from key X
                        // 2. The computation code calls this function with X -> TableName
                        // 3. Suppose that user changes source of information
                        // 4. We recompute the entry for X (identical to the computation above) - and it gets completed first and stored in the cache
                        // 5. Now this block here is evaluated - even though the value loaded in store.Load is the right value,
                        // we have already cached the newer (step 4) and correct value.
                        //
                        // Here we update the cached value (to a new value, effectively, because t is not released after this function call)
                        // if the previous value (stored under tableName) is empty, because after the first completed (step 4), cache[X] is stored in the cache.
                        // So, if we have two distinct values stored in the cache, the latter _must_ be the correct one, since
                        // the latter computation was _only_ done because we were out of date.  So we can't reset to the previous value here.
                        //
                        // Another consideration is how to identify accidentally empty tables - if we load an empty table
                        // in (5) because the new data source is empty, the cached table will be replaced, but we'll have cached a new empty table immediately afterwards.  Then we'll end up, in a similar situation
                        // to case (2), computing (in the background) something with empty inputs - and eventually we'll get back the right answer.  So this doesn't
                        // cause any problems unless we somehow miss out on the correct computation.
                        //
                        // We prevent (1) from invalidating a correct (text-) non-empty table by checking if there are two nonempty tables stored
                        // (one from before the user changed their data source, and one now).  This shouldn't ever happen, for the reason mentioned
                        // above (if they are two distinct tables, but row lengths are equal, the newer one must be right and the older one empty)
                        int oldRowCount = cache[tableName].RowCount();
                        // An empty new table never replaces the cached one; a non-empty one
                        // replaces only an empty one. Example: cached 0 rows, new 5 → new kept;
                        // cached 3, new 5 → cached kept and the debug breakpoint is hit.
                        if (t.RowCount() != 0)
                        {
                            if (oldRowCount == 0)
                            {
                                cache[tableName] = t;
                            }
                            else
                            {
                                CommonDebug.BreakPoint("Two nonempty tables!");
                            }
                        }
                    }
                    
                }
            };

            // GetOrCreate re-reads the cache inside the lock, so concurrent callers for one name
            // run newTable at most once while the entry is missing.
            ITable table;
            lock (cache)
            {
                table = LockAdditions.GetOrCreate<ITable>(() => cache.GetValueOrDefault(tableName), lockObject, newTable);
            }

            return table.Cast<ITable, TTable>(ErrorHandling.BreakPoint);
        }

        /// <summary>
        /// With loadIfNecessary false the cache is read without locking or loading. A null result
        /// in either path is replaced by an empty table from CreateTable, stored under the cache's lock.
        /// </summary>
        public TTable GetTable<TTable> (string tableName, IGetStore store, bool loadIfNecessary = true) where TTable : ITable
        {
            Dictionary<string, ITable> cache = _AllTables;
            TTable table;
            if (loadIfNecessary)
            {
                NamedLock locks = _LocalLocks;
                table = GetTable<TTable>(tableName, cache, locks, store);
            }
            else
            {
                table = cache.GetValueOrDefault(tableName).Cast<ITable, TTable>(ErrorHandling.BreakPoint);
            }

            if (table == null)
            {
                // The explicit cast throws InvalidCastException if the table built for tableName
                // is not a TTable.
                table = (TTable)CreateTable(tableName);
                lock (cache)
                {
                    cache[tableName] = table;
                }
            }

            return table;
        }

        public KeyValueTable GetKeyValueTable (string tableName, IGetStore store, bool loadIfNecessary = true)
        {
            return GetTable<KeyValueTable>(tableName, store, loadIfNecessary);
        }

        /// <summary>
        /// Two string columns, "leftunit" and "rightunit".
        /// </summary>
        static IntTableInfo NewQuantitiesTableInfo()
        {
            string lColName = "leftunit";
            string rColName = "rightunit";
            TableColumnInfo lCol = new TableColumnInfo(lColName, TableColumnType.StringType);
            TableColumnInfo rCol = new TableColumnInfo(rColName, TableColumnType.StringType);
            return new IntTableInfo("ConverterQuantities", lCol, rCol);
        }

        /// <summary>
        /// Only the exact, case-sensitive name "ConverterQuantities" gets the IntTableInfo; every
        /// other name becomes a key-value table.
        /// </summary>
        public static ITableInfo GetTableInfo(string tableName)
        {
            ITableInfo tableType = null;
            if (tableName == "ConverterQuantities")
            {
                tableType = NewQuantitiesTableInfo();
            }
            else
            {
                tableType = new KeyValueTableInfo(tableName);
            }

            return tableType;
        }

        public static ITable CreateTable(string tableName)
        {
            return GetTableInfo(tableName).FromInfo();
        }

        public static void LogTableDictionary(Dictionary<string, ITable> dict, bool indented)
        {
            if (indented)
            {
                // Indent and Outdent are paired only when indented is true, keeping the debug
                // log's nesting balanced.
                CommonDebug.Indent();
            }
            foreach (string tableName in dict.Keys)
            {
                ITable table = dict[tableName];
            }

            if (indented)
            {
                CommonDebug.Outdent();
            }
        }

        /// <summary>
        /// Static, so every user of Global shares one cache until the setter replaces it.
        /// </summary>
        public static GlobalTableCache Global {get;set;} = new GlobalTableCache();
    }
}
