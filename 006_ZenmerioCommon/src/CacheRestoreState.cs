namespace Zenmerio.Common
{
    /// <summary>
    /// Values combine as bits: CanCacheOrRestore 3 is CanCache 1 plus CanRestore 2.
    /// </summary>
    public enum CacheRestoreState
    {
        Empty = 0,
        CanCache = 1,
        CanRestore = 2,
        CanCacheOrRestore = 3,
        /// <summary>
        /// The names other callers give the same states.
        /// </summary>
        SaveState = CanCache, RestoreState = CanRestore, SaveOrRestoreState = CanCacheOrRestore
    }
}
