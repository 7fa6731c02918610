/*
 * Abstract policy that decides whether a deletion should move the cursor, either at an index in a
 * token expression or at a list index.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core {
	internal abstract class TokenExpressionDeletionCursorHandling {
		
		public TokenExpressionDeletionCursorHandling() {
			
		}
		public abstract bool ShouldMoveCursorForDeletion(TokenExpression expression, int index);
		public abstract bool ShouldMoveCursorForListDeletion(TokenExpression listExpression, int listIndex);
		
	}//end class TokenExpressionDeletionCursorHandling
}//end namespace
