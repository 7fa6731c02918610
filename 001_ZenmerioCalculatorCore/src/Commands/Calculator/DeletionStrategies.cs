/*
 * Supplies two deletion cursor policies, shared as singletons through
 * TokenExpressionDeletionCursorHandlings: one never moves the cursor, the other moves it when the
 * removed token lies before it.
 */
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
	class DeletionDoNotUpdateCursor : TokenExpressionDeletionCursorHandling
	{
		public override bool ShouldMoveCursorForDeletion(
			TokenExpression expression,
			int index
		) { return false; }

		public override bool ShouldMoveCursorForListDeletion(
			TokenExpression listExpression,
			int listIndex
		)
		{ return false; }
	}

	class DeletionUpdateCursor : TokenExpressionDeletionCursorHandling
	{
		public override bool ShouldMoveCursorForDeletion(
			TokenExpression expression,
			int index
		)
		{
			var logicalIndex = expression.GetCursorLogicalIndex();
			// The comparison is strict: with the cursor at logical index 3, deleting index 2 moves
			// it, but deleting index 3 does not.
			return index < logicalIndex;
		}

		public override bool ShouldMoveCursorForListDeletion(
			TokenExpression listExpression,
			int listIndex
		)
		{
			var path = listExpression.GetCursorIndexPath();
			var retval = false;
			if (path != null && path.Count != 0)
			{
				var listIndexFromCursor = path[0];
				// Only the first entry of the cursor path is compared, and a tie moves the cursor;
				// a null or empty path means no move.
				retval = listIndex <= listIndexFromCursor;
			}
			return retval;
		}
	}

	static class TokenExpressionDeletionCursorHandlings
	{
		public static TokenExpressionDeletionCursorHandling UpdateCursor { get; }
			= new DeletionUpdateCursor();

		public static TokenExpressionDeletionCursorHandling DoNotUpdateCursor { get; }
			= new DeletionDoNotUpdateCursor ( );
	}
}
