
namespace Zenmerio.Common.Contexts
{
	/// <summary>
	/// A context that the OK command closes, accepting its edits.
	/// </summary>
	public interface ICloseOKContext : IActionContext, ICloseOK
	{
	}
}
