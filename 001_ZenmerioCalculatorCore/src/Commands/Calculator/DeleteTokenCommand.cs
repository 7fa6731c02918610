/*
 * Deletes by handing off to the context's deletion strategy. The strategy is fetched even on a dry
 * run but executed only when `really` is true; the command always reports success and is undone by
 * snapshot.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
	public class DeleteTokenCommand : CommandBase<ICurrentExpressionContext>
	{
		public override bool DoExecute( ICurrentExpressionContext context, object data, bool really )
		{
			var strategy = context.GetDeletionStrategy ( );
			if ( really )
			{
				strategy.Execute ( context, data );
			}
			return true;
		}

		public override UndoHandling GetUndoHandling( IActionContext target )
		{	return UndoHandlings.Snapshot; }
	}
}
