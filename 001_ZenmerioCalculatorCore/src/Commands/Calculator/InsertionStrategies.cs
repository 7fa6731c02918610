/*
 * Defines insertion cursor policies as an abstract base with two questions: whether inserting at
 * an index of a flat expression should move the cursor, and whether inserting into a list at a
 * list index should. Three shared instances sit in TokenExpressionInsertionCursorHandlings. The
 * before and after variants differ only in how a tie is treated for flat insertion, and the fixed
 * variant never moves the cursor.
 */
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
	class InsertionAfterCursorIfTied : TokenExpressionInsertionCursorHandling
	{
		public override bool ShouldMoveCursorForInsertion(
			TokenExpression expression,
			int insertionIndex
		)
		{
			var logicalIndex = expression.GetCursorLogicalIndex();
			// The comparison is strict: with the cursor at logical index 2, inserting at 1 moves
			// it, but inserting at 2 leaves it in place, so the new token lands after the cursor.
			if (insertionIndex < logicalIndex)
			{
				return true;
			}
			return false;
		}

		public override bool ShouldMoveCursorForListInsertion(
			TokenExpression listExpression,
			int insertionListIndex
		)
		{
			var path = listExpression.GetCursorIndexPath();
			var retval = false;
			if (path != null && path.Count != 0)
			{
				var listIndexFromCursor = path[0];
				// For lists, only the first entry of the cursor path counts, and a tie moves the
				// cursor; a null or empty path never moves it.
				retval = insertionListIndex <= listIndexFromCursor;
			}
			return retval;
		}
	}

	class InsertionBeforeCursorIfTied : TokenExpressionInsertionCursorHandling
	{
		public override bool ShouldMoveCursorForInsertion(
			TokenExpression expression,
			int insertionIndex
		)
		{
			var logicalIndex = expression.GetCursorLogicalIndex();
			// The comparison is inclusive: with the cursor at 2, inserting at 2 also moves it,
			// which leaves the new token before the cursor.
			if (insertionIndex <= logicalIndex)
			{
				return true;
			}
			return false;
		}

		public override bool ShouldMoveCursorForListInsertion(
			TokenExpression listExpression,
			int insertionListIndex
		)
		{
			var path = listExpression.GetCursorIndexPath();
			var retval = false;
			if ( path != null && path.Count != 0 )
			{
				var listIndexFromCursor = path[0];
				// This is the same list rule as the after-cursor variant, so a tie moves the
				// cursor here too.
				retval = insertionListIndex <= listIndexFromCursor;
			}
			return retval;
		}
	}


	class InsertionFixedCursorIndex : TokenExpressionInsertionCursorHandling
	{
		public override bool ShouldMoveCursorForInsertion(
			TokenExpression expression,
			int insertionIndex
		)
		{ return false; }

		public override bool ShouldMoveCursorForListInsertion(
			TokenExpression listExpression,
			int insertionListIndex
		)
		{ return false; }
	}

	abstract class TokenExpressionInsertionCursorHandling
	{
		public abstract bool ShouldMoveCursorForInsertion(
			TokenExpression expression,
			int insertionIndex
		);

		public abstract bool ShouldMoveCursorForListInsertion(
			TokenExpression listExpression,
			int insertionListIndex
		);
	}

	static class TokenExpressionInsertionCursorHandlings
	{
		public static TokenExpressionInsertionCursorHandling FixedCursorIndex { get; }
			= new InsertionFixedCursorIndex ( );
		public static TokenExpressionInsertionCursorHandling BeforeCursorIfTied { get; }
			= new InsertionBeforeCursorIfTied ( );
		public static TokenExpressionInsertionCursorHandling AfterCursorIfTied { get; }
			= new InsertionAfterCursorIfTied ( );
	}
}
