/*
 * Inserts the answer value and then a copy of the stored token at the cursor, after which the
 * current expression is notified.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
	class InsertAnsThenTokenCommand : CommandBase<ICurrentExpressionContext>
	{
		public InsertAnsThenTokenCommand(ITreeToken insertionToken)
		{
			InsertionToken = insertionToken;
		}
		private ITreeToken InsertionToken { get; set; }

		public override bool DoExecute( ICurrentExpressionContext context, object data, bool really )
		{
			if ( really )
			{
				var c = context as CalculatorContext;
				// Ans is inserted only for a CalculatorContext; any other context receives just
				// the token.
				if (context is CalculatorContext)
				{
					c.InsertAns(true);
				}
				// Inserting a clone keeps the command's own token out of the expression, so each
				// run adds a separate instance.
				context.GetCurrentExpression().Value.InsertTokenAtCursorPosition ( InsertionToken.Clone ( ) );
				context.GetCurrentExpression().Notify ( );
			}
			return true;
		}

		public override UndoHandling GetUndoHandling( IActionContext target )
        { return UndoHandlings.Snapshot; }
	}
}
