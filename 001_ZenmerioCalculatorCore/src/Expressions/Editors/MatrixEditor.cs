using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Commands.Executor;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.Expressions.Editors
{
    /// <summary>
    /// An editor for matrices.  A matrix is a list of lists of a common length.
    /// </summary>
    internal static class MatrixEditor
    {
        /// <summary>
        /// Adds a column to the end of a matrix.
        /// </summary>
        /// <param name="matrix">The matrix to manipulate.</param>
        /// <param name="zeroZero">True if the added column should be a column of 0s, false if it should
        /// be blanks.</param>
        public static bool AddColumn(TokenExpression matrix, bool zeroZero)
        {
            // Each row is unwrapped as its own list expression; null means the matrix is not a
            // list.
            var entries = TokenExpressionEnumerableFactory.UnwrappedFromList(matrix);
            bool result = false;

            // Bail if we fail.
            if (entries != null)
            {
                result = true;

                var path = matrix.GetCursorIndexPath();

                foreach (var row in entries)
                {
                    // This could be done more efficiently in the list editor if there were some way to work
                    // directly on the MyList<TreeToken> into which we unwrapped the lists.  However, I'm lazy.
                    var toInsert = new TokenExpression(zeroZero ? ConstantExpression.Zero : ConstantExpression.Empty);
                    // Only the last row's result is kept, so a failure on an earlier row is not
                    // reported.
                    result = ListTokenExpressionEditor.Add(row, toInsert);
                }

                var temp = TokenExpressions.List(entries);
                // The rows were edited in place, so the matrix is rebuilt from them and the cursor
                // path taken beforehand is put back.
                matrix.BecomeClone(temp);
                matrix.SetCursorIndexPath(really: true, handling: CursorIndexPathSetHandlings.Default, indexPath: path);
            }

            return result;
        }

        public static bool AddColumn(this TokenExpressionMatrix matrix, bool zeroZero)
        {
            foreach (var row in matrix)
            {
                TokenExpression toInsert = new TokenExpression(zeroZero ? ConstantExpression.Zero : ConstantExpression.Empty);
                row.Add(toInsert);
            }

            return true;
        }

        public static bool InsertColumn(this TokenExpressionMatrix matrix, int atIndex, bool zeroZero)
        {
            // Index 0 inserts before the first column; NColumns itself
            // is allowed and appends.
            bool result = atIndex >= 0 && atIndex <= matrix.NColumns;
            if (result)
            {
                foreach (var row in matrix)
                {
                    TokenExpression toInsert = new TokenExpression(zeroZero ? ConstantExpression.Zero : ConstantExpression.Empty);
                    row.Insert(atIndex, toInsert);
                }
            }

            return result;
        }

        public static bool RemoveColumn(this TokenExpressionMatrix matrix, int columnIndex)
        {
            int size = matrix.NColumns;
            // The last remaining column is never removed; a negative columnIndex is not rejected
            // here.
            bool result = columnIndex < size && size > 1;
            if (result)
            {
                foreach (var row in matrix)
                {
                    row.RemoveAt(columnIndex);
                }
            }

            return result;
        }

        /// <summary>
        /// Removes the last column of a matrix.
        /// </summary>
        /// <param name="matrix">The matrix to remove the last column of.</param>
        public static bool RemoveLastColumn(TokenExpression matrix)
        {
            var entries = TokenExpressionEnumerableFactory.UnwrappedFromList(matrix);
            bool result = false;

            if (!entries.IsNullOrEmpty())
            {
                result = true;
                var path = matrix.GetCursorIndexPath();

                foreach (var row in entries)
                {
                    int columnCount = row.ListCount();

                    // A row with one column stops the loop. Rows already shortened stay shortened,
                    // so the rows can end up with different widths.
                    if (columnCount <= 1)
                    {
                        result = false; // Cannot delete the last column when this is one left.
                    }
                    else
                    {
                        // This could be done more efficiently in the list editor if there were some way to work
                        // directly on the MyList<TreeToken> into which we unwrapped the lists.  However, I'm lazy.
                        result = ListTokenExpressionEditor.DeleteEntry(row, columnCount - 1, TokenExpressionDeletionCursorHandlings.DoNotUpdateCursor);
                    }

                    if (!result)
                    {
                        break;
                    }
                }

                var temp = TokenExpressions.List(entries);
                matrix.BecomeClone(temp);
                var normalize = IndexOutOfBoundsHandlings.AdjustOffendingIndexAndAllSuccessive;
                // The adjusting handling moves a cursor that pointed into the removed column back
                // inside the new bounds.
                matrix.SetCursorIndexPath(true, normalize, normalize, indexPath: path);
            }

            return result;
        }

        public static bool RemoveLastColumn(this TokenExpressionMatrix matrix)
        {
            bool result = matrix.NColumns > 1;
            if (result)
            {
                foreach (var row in matrix)
                {
                    row.RemoveLast();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the width of a matrix rows.
        /// 
        /// Yes, I could make this an extension to a nested enumerable, but I don't want to make TokenExpressionEnumerable
        /// extend anything (since it is in a T:T class and I'm trying to keep those really simple classes).
        /// </summary>
        /// <param name="rows">The rows to get a width of.</param>
        /// <returns>The width, or -1 if the matrix rows have mis-matched lengths or one row is not a list.</returns>
        private static int MatrixWidth(IEnumerable<TokenExpression> rows)
        {
            // -1 serves both as "no row seen yet" and as the error result, so an empty row set
            // also returns -1.
            int result = -1;
            
            if (rows != null)
            {
                foreach (var row in rows)
                {
                    // A row that is not a list is expected to give a negative count, which will
                    // not match a valid width.
                    int next = row.ListCount();

                    if (result == -1)
                    {
                        result = next;
                    }
                    else if (result != next)
                    {
                        result = -1;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Adds a row to a matrix that has the most appropriate length for adding a row.
        /// </summary>
        /// <param name="matrix">The matrix to add to.</param>
        /// <param name="zeroZero">See AddRow where zeroZero is a parameter.</param>
        /// <returns>True if the row was added, false if the matrix was not in good form (the rows had differing lengths
        /// or one row was not a list).</returns>
        public static bool AddRow(TokenExpression matrix, bool zeroZero)
        {
            var rows = TokenExpressionEnumerableFactory.UnwrappedFromList(matrix);
            int width = MatrixWidth(rows);
            // A width of 0 counts as well formed, so rows of empty lists still get a new empty
            // row.
            bool result = width >= 0;

            if (result)
            {
                var toAdd = new[] { TokenExpressions.ZeroVector(width, zeroZero) };
                var temp = TokenExpressions.List(rows.Concat(toAdd));
                // A logical index is used here because appending a row does not move the tokens
                // before it.
                int cursorPosition = matrix.GetCursorLogicalIndex();
                matrix.BecomeClone(temp);
                matrix.SetCursorLogicalIndex(cursorPosition);
            }

            return result;
        }

        /// <summary>
        /// Adds a row to a matrix.
        /// </summary>
        /// <param name="matrix">The matrix to add to.</param>
        /// <param name="zeroZero">True to add a row of 0s, false to add a row with a 1 at the front and 0s
        /// thereafter.</param>
        /// <returns>True if the row was added, false if the matrix was not in good form (the rows had differing lengths
        /// or one row was not a list).</returns>
        public static bool AddRow(this TokenExpressionMatrix matrix, bool zeroZero)
        {
            // The Zero call receives zeroZero as it is; what it builds for true or false is
            // decided inside TokenExpressionList.
            var zeroRow = TokenExpressionList.Zero(matrix.NColumns, zeroZero);
            matrix.Add(zeroRow);

            return true;
        }

        /// <summary>
        /// Removes the last row of a matrix.
        /// </summary>
        /// <param name="matrix">The matrix to remove from.</param>
        public static bool RemoveLastRow(TokenExpression matrix)
        {
            var rows = TokenExpressionEnumerableFactory.UnwrappedFromList(matrix);
            int width = MatrixWidth(rows);
            int count = rows?.Count() ?? 0;
            // A single row is never removed, and a zero width or mismatched widths also block
            // removal.
            bool result = width > 0 && count > 1;

            if (result)
            {
                var path = TokenExpressionAdditions.GetCursorIndexPath(matrix);
                int nRows = rows.Count();
                var removeMe = TokenExpressions.List(rows.Take(nRows - 1));
                matrix.BecomeClone(removeMe);
                // ShrinkList brings a cursor that was in the dropped row back into the remaining
                // rows.
                matrix.SetCursorIndexPath(really: true, CursorIndexPathSetHandlings.ShrinkList, path);
            }

            return result;
        }

        /// <summary>
        /// Removes the last row of a matrix.
        /// </summary>
        /// <param name="matrix">The matrix to remove from.</param>
        public static bool RemoveLastRow(this TokenExpressionMatrix matrix)
        {
            bool result = matrix.Count > 1;
            if (result)
            {
                matrix.RemoveLast();
            }

            return result;
        }

        /// <summary>
        /// Clears a matrix.  This resets the input to a matrix of the same size, or to a 2x2 matrix
        /// if the size cannot be found.
        /// </summary>
        /// <param name="matrix">The matrix to clear.</param>
        /// <param name="zeroZero">True to clear to 0s, false to clear to blanks.</param>
        public static bool ClearMatrix(TokenExpression matrix, bool zeroZero)
        {
            var size = matrix.MatrixSize();
            int nRows = size.NRows;
            int nColumns = size.NColumns;

            bool result = false;
            // When the size is known, the cursor path is kept and shrunk to fit; otherwise a
            // default 2x2 matrix is used and the cursor is not restored.
            if (nRows >= 0 && nColumns >= 0)
            {
                // The column count is passed before the row count in this call.
                TokenExpression toReduceTo = TokenExpressions.ZeroMatrix(nColumns, nRows, zeroZero);
                var cursorPath = matrix.GetCursorIndexPath();
                matrix.BecomeClone(toReduceTo, true);
                matrix.SetCursorIndexPath(really: true, handling: CursorIndexPathSetHandlings.ShrinkList, indexPath: cursorPath);
                result = true;
            }
            else
            {
                TokenExpression toReduceTo = TokenExpressions.ZeroMatrix(2, 2, zeroZero);
                matrix.BecomeClone(toReduceTo, cloneTokens: true);
                result = true;
            }

            return result;
        }

        public static bool ClearMatrix(this TokenExpressionMatrix matrix, bool zeroZero)
        {
            var cloneMe = zeroZero
                ? TokenExpressions.Constant(0)
                : TokenExpressions.EmptyExpression();

            // Every cell is replaced in place, so the matrix keeps its shape.
            matrix.NestedApply(te => te.BecomeClone(cloneMe, cloneTokens: true));

            return true;
        }
    }
}
