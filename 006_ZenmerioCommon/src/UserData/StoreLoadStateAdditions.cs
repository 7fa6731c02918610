using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.UserData
{
	public static class StoreLoadStateAdditions
	{
		/// <summary>
		/// Tables may be read on the main thread only once the first load has finished (the stores
		/// say Loaded, or IndependentTables when they keep none); unknown states give false.
		/// </summary>
		public static bool CanGetTablesOnMainThread(this StoreLoadState state)
		{
			switch (state) 
			{
			case StoreLoadState.Unloaded:
				return false;
			case StoreLoadState.InitialLoadInProgress:
				return false;
			case StoreLoadState.SecondLoadInProgress:
				return true;
			case StoreLoadState.FileStoreLoadComplete:
			case StoreLoadState.Loaded:
			case StoreLoadState.IndependentTables:
				return true;
			}
			return false;
		}

		/// <summary>
		/// Saving before the first load completes is refused, so a partly loaded store is not
		/// written out.
		/// </summary>
		public static bool ShouldSaveOnRequest(this StoreLoadState state){
			switch (state) 
			{
			case StoreLoadState.Unloaded:
				return false;
			case StoreLoadState.InitialLoadInProgress:
				return false;
			case StoreLoadState.SecondLoadInProgress:
				return true;
			case StoreLoadState.FileStoreLoadComplete:
			case StoreLoadState.Loaded:
				return true;
			}
			return false;
		}
	}
}
