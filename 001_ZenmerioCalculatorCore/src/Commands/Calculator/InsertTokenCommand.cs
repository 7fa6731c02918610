/*
 * Inserts a copy of a fixed token at the cursor of the current expression and notifies its
 * observers, with undo by snapshot.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
	public class InsertTokenCommand : CommandBase<ICurrentExpressionContext>
	{
		public InsertTokenCommand( ITreeToken token )
		{
			InsertionToken = token;
		}

		public ITreeToken InsertionToken { get; private set; }

		public override bool DoExecute( ICurrentExpressionContext context, object data, bool really )
		{
			if ( really )
			{
				var expV = context.GetCurrentExpression();
				var exp = expV.Value;
				// Because a clone is made on each run, the stored token is never placed in the
				// expression, and running twice yields two separate tokens.
				var nuT = InsertionToken.Clone();
				exp.InsertTokenAtCursorPosition(nuT);
				// Notify comes after the insert, so observers see the changed expression.
				expV.Notify();
			}
			return true;
		}

		public override UndoHandling GetUndoHandling(IActionContext target )
		{	return UndoHandlings.Snapshot; }
	}
}
