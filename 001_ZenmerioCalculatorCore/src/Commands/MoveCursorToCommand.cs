/*
 * Command that moves the cursor to the display position nearest a possibly fractional target,
 * using only the expression's single MoveLeft and MoveRight steps.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
	internal class MoveCursorToCommand : CommandBase<ICurrentExpressionContext>
	{
		public float DisplayStringIndex { get; set; }
		public int InitialStringIndex { get; set; }

		public MoveCursorToCommand(float displayStringIndex)
		{
			DisplayStringIndex = displayStringIndex;
		}

		public override bool DoExecute(ICurrentExpressionContext context, object data, bool really)
		{
			if (really)
			{
				var expression = context.GetCurrentExpression();
				TokenExpression tokenExpression = expression.Value;
				int initialTokenIndex = tokenExpression.CursorDisplayIndex(context);
				int currentTokenIndex = initialTokenIndex;
				float delta = DisplayStringIndex - initialTokenIndex;
				// bestDelta holds the distance still to go when the cursor is before the target.
				// otherDelta holds the distance past the target when the cursor is at or beyond
				// it. Each stays NaN until a position on its side has been seen.
				float bestDelta = float.NaN;
				float otherDelta = float.NaN;
				bool forwards = (delta > 0);

				if (forwards)
				{
					bestDelta = delta;
				}
				else
				{
					otherDelta = -delta;
				}

				// Move until we successfully traverse a character, 
				// or until we reach the destination
				while (float.IsNaN(otherDelta) || float.IsNaN(bestDelta))
				{
					if (forwards)
					{
						tokenExpression.MoveRight(true);
					}
					else
					{
						tokenExpression.MoveLeft(true);
					}
					int newTokenIndex = tokenExpression.CursorDisplayIndex(context);
					if (currentTokenIndex == newTokenIndex)
					{
						break;
					}

					delta = DisplayStringIndex - newTokenIndex;
					forwards = (delta > 0);
					if (forwards)
					{
						bestDelta = delta;
					}
					else
					{
						otherDelta = -delta;
					}
					currentTokenIndex = newTokenIndex;
				}

				// If we overshot, go back one until we are as close as possible
				if (forwards && bestDelta > otherDelta)
				{
					tokenExpression.MoveRight(true);
				}
				else if (!forwards && bestDelta < otherDelta)
				{
					tokenExpression.MoveLeft(true);
				}

				// We're done! updateView if we actually moved
				int finalIndex = tokenExpression.CursorDisplayIndex(context);
				if (finalIndex != initialTokenIndex)
				{
					expression.Notify();
				}
			}

			return true;
		}

		public override UndoHandling GetUndoHandling(IActionContext target)
		{
			return UndoHandlings.Snapshot;
		}

	}
}
