/*
 * Keeps a table group as a JSON string in memory. Save serializes through TableGroupJsonHelper
 * into SaveContents, and Load fills the given tables back from that string and marks the store
 * Loaded. The URI is built once per instance through a lazy value and then reused.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.UserData;
using ITable = Zenmerio.DataLayer.SQLite.ITable;

namespace Zenmerio.DataLayer
{
	public class MemoryStore : Store
	{

		public string SaveContents { get; set; }
		private StoreLoadState _LoadState { get; set; }

		public override Uri GetUri()
		{
			return _Uri.Value;
		}

		private Lazy<Uri> _Uri { get; } = new Lazy<Uri>(() => new Uri("memory:" + new Guid().ToString()));

		public MemoryStore(StoreLoadState loadState)
		{
			_LoadState = loadState;
		}

		/// <summary>
		/// Starts with data already present but does not set _LoadState.
		/// </summary>
		public MemoryStore(string data)
		{
			SaveContents = data;
		}

		public override bool Save<TTable>(Dictionary<string, TTable> tables, Dictionary<string, ITable> inTableGroup, System.Action<IStore> completion = null)
		{
			string saveString = TableGroupJsonHelper.StringForSaving (inTableGroup, inTableGroup);
			SaveContents = saveString;
			completion.SafeInvoke (this);
			return true;
		}

		public override void Load(ITable a, Dictionary<string, ITable> inTableGroup, System.Action<IStore> completion = null)
		{
            // A null SaveContents leaves the tables untouched, yet the state still becomes Loaded
            // below.
            string contents = SaveContents;
			TableGroupJsonHelper.FillTableGroup (inTableGroup, contents);
			_LoadState = StoreLoadState.Loaded;
			completion.SafeInvoke (this);
		}

		public override StoreLoadState GetLoadState()
		{
			return _LoadState;
		}

        /// <summary>
        /// Calling TableExists on this store throws.
        /// </summary>
        public override FuzzyBool TableExists(string tableName, Dictionary<string, ITable> frontEndTables)
        {
            throw new BreakingException(); // don't think we need this type of store
        }
    }
}
