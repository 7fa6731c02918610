/*
 * Accessor for objects that can return an associated IElement.
 */
namespace Zenmerio.Common.Graphics
{
	public interface IGetElement
	{
		IElement GetElement();
	}
}
