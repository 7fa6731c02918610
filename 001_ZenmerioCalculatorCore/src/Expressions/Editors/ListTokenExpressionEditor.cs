using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.Editors
{
    /// <summary>
    /// This is for editing list tokens, cases where this is a list of a variable number of entries.
    ///
    /// This class is different from other editors in that it can be used for actions that can lengthen
    /// the list, such as inserting or adding an element.
    /// </summary>
    internal static class ListTokenExpressionEditor
    {
        /// <summary>
        /// Replaces an entry in the list.
        /// </summary>
        /// <param name="listExpression">The list expression to edit.</param>
        /// <param name="index">Which entry in the list to replace.</param>
        /// <param name="cursorHandling">How we should handle moving the cursor after the operation is complete.</param>
        /// <param name="replacement">What to replace with.</param>
        /// <returns>True if a replacement was done, false if not.</returns>
        public static bool ReplaceEntry(
            TokenExpression listExpression,
            int index,
            TokenExpressionDeletionCursorHandling cursorHandling,
            IEnumerable<ITreeToken> replacement,
            TokenExpressionInsertionCursorHandling cursorInsertionHandling,
            bool throwExceptionOnFailure = false)
        {
            // Get the list of starts.
            int ignored;
            // Only the start positions of the entries are collected here; the entry list argument
            // is null so no per-entry expressions are built.
            List<int> starts = new List<int>();
            bool succeeded = false;
            TokenExpressionEnumerableFactory.UnwrapListTokenExpression(listExpression, null, out ignored, starts);

            // Bail if we messed up.
            if (index >= 0 && index < starts.Count)
            {
                succeeded = true; // Assume success until we find out otherwise.

                // starts[index] is the token position where this entry begins inside the list
                // expression.
                int toDelete = starts[index];
                int deletionLength;

                // For the last entry there is no following start, so the end is taken from the
                // list's token count, skipping the closing bracket.
                if (index + 1 == starts.Count)
                {
                    deletionLength = listExpression.Count - 2;
                }
                else
                {
                    // The next entry's start minus 2 skips the separator before it, leaving the
                    // last token of this entry; for example starts 1 and 4 give an entry spanning
                    // tokens 1 to 2.
                    deletionLength = starts[index + 1] - 2; // 2 for start and end brackets.
                }

                // Inclusive range, hence the +1: deletion end 2 and start 1 remove 2 tokens.
                int countToRemove = deletionLength - toDelete + 1;

                // Each removal shifts the later tokens left, so every pass removes at the same
                // position.
                for (int j = 0; j < countToRemove; j++)
                {
                    listExpression.RemoveAt(toDelete, cursorHandling);
                }

                // Special case the the list was confined to a NullWrapper
                listExpression.Insert(toDelete, cursorInsertionHandling, replacement.ToArray());
                // Clearing the only entry leaves an empty list; a NullWrapper is put back so the
                // list still holds a placeholder entry.
                if (listExpression.IsEmptyList())
                {
                    listExpression.Insert(toDelete, CalculatorTokens.NullWrapper);
                }
            }

            // The non-short-circuit & is fine here because both operands are plain bools with no
            // side effects.
            if (!succeeded & throwExceptionOnFailure)
            {
                throw new Common.Debugging.BreakingException();
            }

            return succeeded;
        }

        /// <summary>
        /// Clears an entry in the list.
        /// </summary>
        /// <param name="listExpression">The list expression to edit.</param>
        /// <param name="index">Which entry in the list to clear.</param>
        /// <param name="cursorDeletionHandling">What to do with the cursor.</param>
        /// <returns>True if a replacement was done, false if not.</returns>
        public static bool ClearEntry(
            TokenExpression listExpression,
            int index,
            TokenExpressionDeletionCursorHandling cursorDeletionHandling,
            bool throwExceptionOnFailure = false)
        {
            // Clearing is a replacement with nothing; the cursor stays at a fixed index because
            // nothing new is inserted.
            return ReplaceEntry(
                listExpression,
                index,
                cursorDeletionHandling,
                Enumerable.Empty<ITreeToken>(),
                TokenExpressionInsertionCursorHandlings.FixedCursorIndex,
                throwExceptionOnFailure);
        }

        /// <summary>
        /// Inserts a new entry into the list at the indicated index.  Use to add a new entry into
        /// the middle or the end of the list.
        /// </summary>
        /// <param name="listExpression">The expression to insert into.</param>
        /// <param name="listIndex">The index in the list to insert at.  Must be in the range 0..n,
        /// where n is the length of the list.</param>
        /// <param name="insertMe">The expression to insert in the specified position.</param>
        public static bool InsertEntry(
            TokenExpression listExpression,
            int listIndex,
            TokenExpression insertMe,
            TokenExpressionInsertionCursorHandling cursorHandling,
            bool throwExceptionOnFailure = false)
        {
            // Get the list of entries.
            int ignored;
            List<TokenExpression> entries = new List<TokenExpression>();
            bool succeeded = TokenExpressionEnumerableFactory.UnwrapListTokenExpression(listExpression, entries, out ignored, null);

            // Bail if we messed up.
            if (succeeded)
            {
                // The path is read before the rebuild because BecomeClone replaces the tokens the
                // cursor points into.
                List<int> path = listExpression.GetCursorIndexPath();
                // This is decided against the list before the insertion, while listIndex still
                // refers to the old layout.
                bool adjustForListInsertion = cursorHandling.ShouldMoveCursorForListInsertion(
                    listExpression, listIndex);

                // listIndex may equal entries.Count, which appends; a larger value makes
                // List.Insert throw.
                entries.Insert(listIndex, insertMe);
                TokenExpression replaceMe = TokenExpressions.List(entries);
                listExpression.BecomeClone(replaceMe, cloneTokens: true);

                // A negative or missing first path element means the cursor is not inside this
                // list, so it is left alone.
                if (path != null && path.Count > 0 && path[0] >= 0)
                {
                    // The path is good, need to clean.
                    if (adjustForListInsertion)
                    {
                        // The cursor's entry index moves up by one when the new entry lands at or
                        // before it, so the cursor stays on the same entry.
                        int first = path[0];
                        path.RemoveAt(0);
                        path.Insert(0, first + 1);
                    }

                    CursorIndexPathSetHandling setHandling = CursorIndexPathSetHandlings.Default;
                    listExpression.SetCursorIndexPath(really: true, handling: setHandling, indexPath: path);
                }
            }

            return succeeded;
        }

        /// <summary>
        /// Tries to add addMe to the list.
        /// </summary>
        /// <param name="listExpression">The list to add to.</param>
        /// <param name="addMe">What to add to the end.</param>
        /// <returns>True if a replacement was done, false if not.</returns>
        public static bool Add(TokenExpression listExpression, TokenExpression addMe, bool throwExceptionOnFailure = false)
        {
            bool result = false;
            // A negative count marks an expression that is not a list; in that case nothing is
            // added.
            int listCount = listExpression.ListCount();

            if (listCount >= 0)
            {
                result = InsertEntry(listExpression, listCount, addMe,
                    TokenExpressionInsertionCursorHandlings.FixedCursorIndex,
                    throwExceptionOnFailure: throwExceptionOnFailure);
            }

            return result;
        }

        /// <summary>
        /// Deletes an entry from the list.
        /// </summary>
        /// <param name="listExpression">The expression to insert into.</param>
        /// <param name="listIndex">The index in the list to delete at.  Must be in the range 0..n,
        /// where n is the length of the list.</param>
        public static bool DeleteEntry(
            TokenExpression listExpression,
            int listIndex,
            TokenExpressionDeletionCursorHandling cursorHandling,
            bool throwExceptionOnFailure = false)
        {
            // Get the list of entries.
            int ignored;
            List<TokenExpression> entries = new List<TokenExpression>();
            bool succeeded = TokenExpressionEnumerableFactory.UnwrapListTokenExpression(listExpression, entries, out ignored, null);
            bool result = false;

            // Bail if we messed up.
            if (succeeded && entries.Count > 0)
            {
                // This is decided before the removal, while listIndex still matches the old entry
                // order.
                bool shouldAdjustPath = cursorHandling.ShouldMoveCursorForListDeletion(listExpression, listIndex);

                if (listIndex >= 0 && listIndex < entries.Count)
                {
                    List<int> path = listExpression.GetCursorIndexPath();
                    // The index is only lowered when it is above 0, so it never becomes negative
                    // after the shift.
                    if (shouldAdjustPath && path != null && path.Count > 0 && path[0] > 0)
                    {
                        int first = path[0];
                        path.RemoveAt(0);
                        path.Insert(0, first - 1);
                    }

                    entries.RemoveAt(listIndex);
                    TokenExpression replaceMe = TokenExpressions.List(entries);
                    listExpression.BecomeClone(replaceMe, cloneTokens: true);
                    result = true;

                    CursorIndexPathSetHandling setHandling = CursorIndexPathSetHandlings.Default;
                    // The path is restored even when it was not adjusted, because BecomeClone
                    // rebuilt the tokens under the cursor.
                    listExpression.SetCursorIndexPath(really: true, handling: setHandling, indexPath: path);
                }
            }

            return result;
        }
    }
}
