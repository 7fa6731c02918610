using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Common.Contexts
{
	/// <summary>
	/// A context that the OK command closes, accepting its edits.
	/// </summary>
	public interface ICloseOKContext : IActionContext, ICloseOK
	{
	}
}
