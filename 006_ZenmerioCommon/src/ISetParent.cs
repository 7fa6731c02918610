/*
 * Sets a parent of type T, with no matching getter.
 */
namespace Zenmerio.Common
{
	public interface ISetParent<T> {
		void SetParent(T value);
	}
}
