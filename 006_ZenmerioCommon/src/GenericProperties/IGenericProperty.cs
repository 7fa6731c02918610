/*
 * Generic property exposing a read-write Value of type TData.
 */
namespace Zenmerio.Common.GenericProperties
{
	public interface IGenericProperty<TData>
	{
		TData Value { get; set; }
	}
}
