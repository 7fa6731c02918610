
namespace Zenmerio.Common.Contexts
{
	/// <summary>
	/// A list screen context that commands act on.
	/// </summary>
	public interface IActionListScreenContext : IListScreenContext, IActionContext
	{
	}
}
