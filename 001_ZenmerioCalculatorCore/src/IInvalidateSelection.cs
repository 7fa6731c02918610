/*
 * Lets an object be told that its selection is no longer valid.
 */
namespace Zenmerio.Common
{
	public interface IInvalidateSelection
	{
		void InvalidateSelection ();
	}
}
