/*
 * Returns the object's display, typed by TDisplay.
 */
namespace Zenmerio.Calculator.Core
{
	public interface IGetDisplay<TDisplay>
	{
		TDisplay GetDisplay ();
	}
}
