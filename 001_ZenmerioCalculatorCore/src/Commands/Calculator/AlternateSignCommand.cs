/*
 * Toggles a leading minus on the current expression: it adds a subtract token at index 0 unless
 * the first token already is one, in which case that token is removed. Either way the expression's
 * observers are then notified.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
	class AlternateSignCommand : CommandBase<ICurrentExpressionContext>
	{
		public override bool DoExecute( ICurrentExpressionContext context, object data, bool really )
		{
			if ( really )
			{
				var te = context.GetCurrentExpression().Value;
				if
				( te.IsEmpty || te.First.TokenType != TreeTokenType.SUBTRACT )
				{
					var negative = CalculatorTokens.CreateSubtractToken ( );
					// BeforeCursorIfTied counts index 0 as at or before the cursor, so the cursor
					// moves past the new minus sign.
					te.Insert
					(
						0,
						TokenExpressionInsertionCursorHandlings.BeforeCursorIfTied,
						negative
					);
				}
				else
				{
					// UpdateCursor shifts the cursor only when it sat beyond index 0.
					te.RemoveAt(0, TokenExpressionDeletionCursorHandlings.UpdateCursor);
				}
				context.GetCurrentExpression().Notify ( );
			}
			return true;
		}

		public override UndoHandling GetUndoHandling( IActionContext target )
		{ return UndoHandlings.Snapshot; }
	}
}
