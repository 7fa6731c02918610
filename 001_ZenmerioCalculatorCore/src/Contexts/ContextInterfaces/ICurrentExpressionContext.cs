using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
	/**
	 * A context which responds to key press and other text-modification events.
	 * Key presses are translated into actions/commands.  Key presses are not sent directly to the context -> by the time the context knows about something happening -> it is an action.
	 * Actions are user intention.
	 */
	public interface ICurrentExpressionContext :  IActionContext, IContext, IWindowActionScreenContext, IUndoRedoActionContext, Zenmerio.Calculator.Core.Expressions.IGetExpressionStore, IGetClearStrategy
	{
		TokenExpressionGenericPropertyStore GetCurrentExpression ();

		/// <summary>
		/// Deletion and clear strategies are supplied per context, so the same key can behave
		/// differently depending on the screen.
		/// </summary>
		DeletionStrategy GetDeletionStrategy ();

		ClearStrategy GetClearStrategy ();
	}
}
