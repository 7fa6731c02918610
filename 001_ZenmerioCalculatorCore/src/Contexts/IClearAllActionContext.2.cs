using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
	/**
	 * A context which can perform the ClearAllAction.
	 */
	public interface IClearAllActionContext :  IActionContext, IContext
	{
		#region Actions
		/// <summary>
		/// Takes no arguments and returns nothing; it acts on the whole context.
		/// </summary>
		void ClearAll ();
		#endregion
	}
}
