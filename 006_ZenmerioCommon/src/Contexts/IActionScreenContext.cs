
namespace Zenmerio.Common.Contexts
{
	/// <summary>
	/// A screen context that commands act on.
	/// </summary>
	public interface IActionScreenContext : IScreenContext, IActionContext
	{
	}
}
