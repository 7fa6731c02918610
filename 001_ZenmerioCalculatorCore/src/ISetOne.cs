/*
 * Declares a single argument-less SetOne call.
 */
namespace Zenmerio.Calculator.Core
{
    public interface ISetOne
    {
		void SetOne();
    }
}
