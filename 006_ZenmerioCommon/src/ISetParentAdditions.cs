/*
 * Sets a parent through ISetParent, doing nothing when the receiver is null.
 */
namespace Zenmerio.Common
{
	public static class ISetParentAdditions
	{
		public static void SafeSetParent<T>(this ISetParent<T> setParent, T value)
		{
			setParent?.SetParent(value);
		}
	}
}
