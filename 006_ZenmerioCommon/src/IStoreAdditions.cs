/*
 * Store queries that tolerate nulls: a missing getter or store makes CanGetTablesOnMainThread
 * report false and GetStoreUri return null.
 */
using System;

using Zenmerio.Common.UserData;

namespace Zenmerio.Common
{
	public static class IStoreAdditions
	{
		public static bool CanGetTablesOnMainThread(this IStore store)
		{
			var result = false;

			if (store != null)
			{
				result = store.GetLoadState().CanGetTablesOnMainThread();
			}

			return result;
		}

		public static bool CanGetTablesOnMainThreadViaStore(this IGetStore getStore)
		{
			var store = getStore?.GetStore();
			// store may be null here; the extension called reports false in that case.
			return store.CanGetTablesOnMainThread();
		}

		public static Uri GetStoreUri(this IGetStore getStore) => getStore?.GetStore()?.GetUri();
	}
}
