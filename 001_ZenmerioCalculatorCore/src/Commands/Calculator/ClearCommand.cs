/*
 * Clears through whatever clear strategy the context supplies, passing the command data along.
 * Nothing runs unless `really` is set, success is always returned, and undo uses a snapshot.
 */
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
	public class ClearCommand : CommandBase<ICurrentExpressionContext>
	{
		public override bool DoExecute( ICurrentExpressionContext context, object data, bool really )
		{
			if ( really )
			{
				context.GetClearStrategy ( ).Execute ( context, data );
			}
			return true;
		}

		public override UndoHandling GetUndoHandling( IActionContext target )
		{	return UndoHandlings.Snapshot; }
	}
}
