/*
 * Receives short and long presses through separate methods.
 */
namespace Zenmerio.Calculator.Core
{
	public interface IPressable
	{
		void WasPressed ();

		void WasLongPressed ();
	}
}
