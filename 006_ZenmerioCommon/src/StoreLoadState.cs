namespace Zenmerio.Common
{
	/// <summary>
	/// How far a store has loaded its tables.
	/// </summary>
	public enum StoreLoadState
	{
		/// <summary>
		/// Not loaded yet; the global load may start it.
		/// </summary>
		NotStartedCanDoGlobalLoad,
		Loading,
		Loaded,
		/// <summary>
		/// The store keeps no tables of its own to load.
		/// </summary>
		IndependentTables,
		Unloaded,
		InitialLoadInProgress,
		SecondLoadInProgress,
		FileStoreLoadComplete
	}
}
