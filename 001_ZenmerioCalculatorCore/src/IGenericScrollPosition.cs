/*
 * Reports whether the object is ready to scroll.
 */
namespace Zenmerio.Calculator.Core
{
	public interface IGenericScrollPosition
	{
		bool ReadyToScroll ();
	}
}
