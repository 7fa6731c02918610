/*
 * Lets a context supply the information for its title bar.
 */
namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
	public interface ITitle
	{
		TitleBarInfo GetTitleBarInfo ();
	}
}
