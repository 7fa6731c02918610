/*
 * Contract for objects that return a display of type TDisplay.
 */
namespace Zenmerio.Common.GenericProperties
{
	public interface IGetDisplay<TDisplay>
	{
		TDisplay GetDisplay();
	}
}
