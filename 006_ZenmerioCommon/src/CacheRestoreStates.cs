
/*
 * Maps two flags, whether a value is nonempty and whether a cache is nonempty, to one of four
 * CacheRestoreState values.
 */
namespace Zenmerio.Common
{
	public static class CacheRestoreStates
    {
		/// <summary>
		/// Example: a nonempty value with an empty cache gives CanCache, and both empty gives
		/// Empty.
		/// </summary>
		public static CacheRestoreState FromBools(bool nonemptyValue, bool nonemptyCache)
		{
			CacheRestoreState result;
			if (nonemptyValue)
			{
				if (nonemptyCache)
				{
					result = CacheRestoreState.CanCacheOrRestore;
				}
				else
				{
					result = CacheRestoreState.CanCache;
				}
			}
			else if (nonemptyCache)
			{
				result = CacheRestoreState.CanRestore;
			}
			else
			{
				result = CacheRestoreState.Empty;
			}
			return result;
		}
	}
}
