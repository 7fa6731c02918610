/*
 * Lets an object be told to clear its cache.
 */
namespace Zenmerio.Calculator.Core
{
	public interface IClearCache
	{
		void ClearCache ();
	}
}
