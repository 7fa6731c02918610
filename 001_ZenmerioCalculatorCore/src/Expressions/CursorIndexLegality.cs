namespace Zenmerio.Calculator.Core.Expressions
{
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;

    /// <summary>
    /// Cursors can be put in index positions. Sometimes the positions are
    /// algebraically meaningless, such as between two adjacent exponents.
    /// This class declares an algorithm for determining legality.
    /// </summary>
    internal abstract class CursorIndexLegalityTester
    {
        // Many expression editing commands might want to disallow setting the cursor into logical indices,
        // which are actually 'nonsensical,' at least from the developer's perspective.
        public abstract bool CursorIndexIsLegal(TokenExpression expression, int cursorIndex);
    }

    internal static class CursorIndexLegalityTesters
    {
        public static CursorIndexLegalityTester Default { get; } = new DefaultCursorIndexLegalityTester();
        public static CursorIndexLegalityTester ListEditor { get; } = new ListEditorCursorIndexLegalityTester();
    }

    internal class DefaultCursorIndexLegalityTester : CursorIndexLegalityTester
    {
        public override bool CursorIndexIsLegal(TokenExpression expression, int cursorIndex)
        {
            // Every index is accepted.
            return true;
        }
    }

    internal class ListEditorCursorIndexLegalityTester : CursorIndexLegalityTester
    {
        /// <summary>
        /// The cursor may not sit just after a closing brace or just before an opening brace, so
        /// list entries cannot be entered between their separators.
        /// </summary>
        public override bool CursorIndexIsLegal(TokenExpression expression, int cursorIndex)
        {
            bool result = true;
            var before = expression.GetTokenBeforeCursorLogicalIndex(cursorIndex);
            // The token before index + 1 is the token after the cursor.
            var after = expression.GetTokenBeforeCursorLogicalIndex(cursorIndex + 1);
            if (before != null && before.IsCloseBrace())
            {
                result = false;
            }
            else if (after != null && after.IsOpenBrace())
            {
                result = false;
            }
            return result;
        }
    }
}
