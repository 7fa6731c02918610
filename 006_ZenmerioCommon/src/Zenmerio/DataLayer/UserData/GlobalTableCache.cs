/*
 * A table cache bound to the store getter WJOperatingSystem.Current. Table lookups and SaveLocal
 * go through that getter's store using the inherited TableCache helpers.
 */
using System;
using Zenmerio.Common.UserData;
using Zenmerio.Common;
using Zenmerio.DataLayer.UserData;

namespace Zenmerio.DataLayer.UserData
{
		public class GlobalTableCache : TableCache
		{
			public IGetStore GetStoreGetter()
			{
                return WJOperatingSystem.Current;
			}

			public IStore GetStore()
			{
				return GetStoreGetter().GetStore();
			}

			public KeyValueTable GetKeyValueTable(string tableName, bool loadIfNecessary = true)
			{
				IGetStore storeGetter = GetStoreGetter();
				var result = GetKeyValueTable(tableName, storeGetter, loadIfNecessary);
				return result;
			}

			public void SaveLocal(Action<IStore> completion = null)
			{
				IStore store = GetStore();
				// Saves through the store returned at call time, so a change to
				// WJOperatingSystem.Current redirects later saves.
				SaveTables(store, completion, null);
			}


		}
}
