using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Actions
{
	/**
	 * Dispatches actions to the contexts which handle them.
	 */
	public interface IActionManager
	{
		/// <summary>
		/// data is forwarded with the action; unlike FireAction, it has no default here.
		/// </summary>
		void HandleAction (IAction action, IActionContext context, object data);
	}
}
