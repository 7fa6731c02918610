using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
	/**
	 * Some domain objects change their focussed fields via next/previous.
	 * serve the purpose of a main interface like the TreeUIState.
	 * 
	 * Some domain objects don't allow actions or input via next/previous.
	 */
	public interface INextPrevious :  IActionContext, IContext
	{
		/**
		 * Focus next field.  Includes fields/UIStates not displaeyd on the screen.
		 */
		void NextField ();

		/**
		 * Focus previous field.  Includes fields/UIStates not displaeyd on the screen.
		 */
		void PreviousField ();
	}
}
