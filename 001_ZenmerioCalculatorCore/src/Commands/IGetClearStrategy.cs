/*
 * Lets a context tell callers which clear strategy to apply.
 */
namespace Zenmerio.Calculator.Core.Commands
{
	public interface IGetClearStrategy
	{
		ClearStrategy GetClearStrategy();
	}
}
