using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Actions;

namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
	/**
	 * A context which can solve a particular type of expression, perhaps depending on the context.
	 * Solving functions vary -> simplification, factorization, numerically finding roots, expanding expressions.
	 */
	public interface ISolveContext :  IActionContext, IContext
	{
		#region Actions
		/// <summary>
		/// Takes no input; what gets solved depends on the implementing context's current state.
		/// </summary>
		void Solve ();
		#endregion
	}
}
