/*
 * A store that persists nothing. Saves and loads only invoke the completion, Save reports false,
 * and there is no URI. Table existence is judged from the front-end tables alone.
 */
using System;
using System.Collections.Generic;

using Zenmerio.Common.UserData;
using ITable = Zenmerio.DataLayer.SQLite.ITable;

namespace Zenmerio.Common
{
	public class NonSavingStore : Store
	{
		public NonSavingStore()
		{
		}

		/// <summary>
		/// A single shared instance for callers that need a store without persistence.
		/// </summary>
		public static NonSavingStore Instance { get; } = new NonSavingStore();
		public static int Count { get; set; }
		public int NonsavingStoreIndex { get; set; }

		#region IStore implementation

		public override bool Save<TTable>(
			Dictionary<string, TTable> tables,
			Dictionary<string, ITable> inTableGroup,
			Action<IStore> completion = null)
		{
			WJOperatingSystem.Current.IsTest();
			completion.SafeInvoke(this);
			return false;
		}

		public override Uri GetUri() => null;

		public override void Load(ITable table, Dictionary<string, ITable> inTableGroup, Action<IStore> completion)
		{
			completion.SafeInvoke(this);
		}

		/// <summary>
		/// Reports IndependentTables as its load state, which is what
		/// IStoreAdditions.CanGetTablesOnMainThread reads.
		/// </summary>
		public override StoreLoadState GetLoadState() => StoreLoadState.IndependentTables;


		public override FuzzyBool TableExists(string tableName, Dictionary<string, ITable> frontEndTables)
		{
			return FrontEndHasTable(tableName, frontEndTables);
		}

		#endregion
	}
}
