/*
 * Presents a list of stores as one store. Save forwards to every inner store and reports whether
 * any of them saved, and TableExists combines their answers. Loading does nothing, the load state
 * always reads Loaded, and the object serves as its own store getter.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.UserData;
using System;
using System.Collections.Generic;
using Zenmerio.DataLayer.UserData;
using ITable = Zenmerio.DataLayer.SQLite.ITable;

namespace Zenmerio.DataLayer.UserData
{
    public class CompoundStore : IStore, IGetStore
    {
        public List<IStore> InnerStores { get; set; }

        public IGetStore GetStoreGetter()
        {
            return this;
        }

        public IStore GetStore()
        {
            return this;
        }

        public Uri GetUri()
        {
            return Urls.RandomUri();
        }

        public bool Save<TTable>(Dictionary<string, TTable> tables, System.Collections.Generic.Dictionary<string, ITable> inTableGroup, Action<IStore> completion) where TTable : ITable
        {
            bool anySaved = false;
            foreach (var store in InnerStores)
            {
                // The |= operator does not short-circuit, so every inner store is saved even after
                // one reports success. Inner stores receive a null completion, and the caller's
                // completion runs once after all Save calls return.
                anySaved |= store.Save(tables, inTableGroup, null);
            }
            completion.SafeInvoke(this);
            return anySaved;
        }

        public void Load(ITable table, System.Collections.Generic.Dictionary<string, ITable> inTableGroup, Action<IStore> completion)
        {
        }

        public StoreLoadState GetLoadState()
        {
            return StoreLoadState.Loaded;
        }

        public void InitialLoad(Dictionary<string, ITable> tableDictionary, Action<IStore> completion)
        {
        }

        public FuzzyBool TableExists(string tableName, Dictionary<string, ITable> frontEndTables)
        {
            // A table already in the front-end dictionary counts as present without asking the
            // inner stores. Otherwise the answers are combined with Or, starting from False, so an
            // empty InnerStores list gives False.
            if (frontEndTables.ContainsKey(tableName)) return FuzzyBool.True;
            FuzzyBool result = FuzzyBool.False;
            foreach (var store in InnerStores)
            {
                result = result.Or(store.TableExists(tableName, frontEndTables));
            }
            return result;
        }
    }
}
