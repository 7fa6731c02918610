/*
 * Receives a descendant that was invalidated, together with its invalidation type.
 */
namespace Zenmerio.Common.Graphics
{
	public interface IHandleDescendantInvalidate
	{
		void DescendantWasInvalidated(IInvalidate descendant, InvalidationType type);
	}
}
