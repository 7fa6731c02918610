using System;
using System.Collections.Generic;

using Zenmerio.Common.UserData;
using ITable = Zenmerio.DataLayer.SQLite.ITable;

namespace Zenmerio.Common
{
	/// <summary>
	/// A store is its own IGetStore, so it can be passed wherever a store getter is expected.
	/// </summary>
	public abstract class Store : IStore, IGetStore
	{
		public Store() { }

		#region IStore implementation

		public abstract Uri GetUri();

		public abstract bool Save<TTable>(
			Dictionary<string, TTable> tables,
			Dictionary<string, ITable> inTableGroup,
			Action<IStore> completion = null)
			where TTable : ITable;

		public abstract void Load(ITable table, Dictionary<string, ITable> inTableGroup, Action<IStore> completion = null);

		public abstract StoreLoadState GetLoadState();

		public abstract FuzzyBool TableExists(string tableName, Dictionary<string, ITable> frontEndTables);

		#endregion

		#region IGetStore implementation

		public IStore GetStore() => this;

		#endregion

		/// <summary>
		/// Same object as GetStore, typed as the getter interface.
		/// </summary>
		public IGetStore GetStoreGetter() => this;

		/// <summary>
		/// A null dictionary counts as not having the table.
		/// </summary>
		public static FuzzyBool FrontEndHasTable(string tableName, Dictionary<string, ITable> frontEndTables)
		{
			// If it's not there in the dictionary then we definitely don't have it.
			// However, we can't say definitely that it does have it, because we could
			// be wrong for various reasons.
			var frontEndResult = frontEndTables?.ContainsKey(tableName) ?? false;
			return FuzzyBoolAdditions.FromBool(frontEndResult);
		}

		/// <summary>
		/// By default there is no first load and completion runs at once; subclasses that need one
		/// override this.
		/// </summary>
		public virtual void InitialLoad(Dictionary<string, ITable> tableDictionary, Action<IStore> completion)
		{
			completion.SafeInvoke(this);
		}
	}
}
