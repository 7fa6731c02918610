/*
 * Builds a display string using the given window-model source.
 */
namespace Zenmerio.Calculator.Core
{
    public interface IWindowModelDisplayString
    {
		string GetDisplayString(IGetWindowModel window);
    }
}
