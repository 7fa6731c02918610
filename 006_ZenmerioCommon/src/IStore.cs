/*
 * Persistent store that saves and loads table groups with optional completion callbacks, reports
 * its load state, checks whether tables exist, and exposes its URI.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common.UserData;
using ITable = Zenmerio.DataLayer.SQLite.ITable;

namespace Zenmerio.Common
{
    public interface IStore
    {
        /// <summary>
        /// Save returns a bool, while Load and InitialLoad return nothing and report back only
        /// through their callbacks.
        /// </summary>
        bool Save<TTable>(Dictionary<string, TTable> tables, Dictionary<string, ITable> inTableGroup, Action<IStore> completion = null) where TTable : ITable;
        void Load(ITable table, Dictionary<string, ITable> inTableGroup, Action<IStore> completion = null);
        StoreLoadState GetLoadState();
        void InitialLoad(Dictionary<string, ITable> tableDictionary, Action<IStore> completion);
        /// <summary>
        /// Existence is answered with FuzzyBool, so a third, undetermined answer is possible
        /// besides yes and no.
        /// </summary>
        FuzzyBool TableExists(string tableName, Dictionary<string,ITable> frontEndTables);
        Uri GetUri();
        IGetStore GetStoreGetter();
    }
}
