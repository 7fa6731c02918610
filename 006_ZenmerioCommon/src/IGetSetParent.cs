/*
 * Joins IGetParent and ISetParent for T under one interface, adding nothing.
 */
namespace Zenmerio.Common
{
	public interface IGetSetParent<T> : IGetParent<T>, ISetParent<T>
	{
	}
}
