namespace Zenmerio.Calculator.Core.Expressions
{
    using System.Drawing;

    /// <summary>
    /// A MatrixCursorState records which entry of a matrix is active,
    /// where the cursor is within it, and whether it is being edited.
    /// </summary>
    internal class MatrixCursorState
    {
        public int ActiveRow { get; set; }
        public int ActiveColumn { get; set; }
        /// <summary>
        /// X holds the row and Y holds the column.
        /// </summary>
        public Point ActiveRowAndColumn => new Point(ActiveRow, ActiveColumn);
        /// <summary>
        /// The cursor index within the active entry in the 2D array.
        /// </summary>
        public int IndexWithinActiveExpression { get; set; }
        public bool Editing { get; set; }

        public MatrixCursorState()
            : this(0, 0, 0, true)
        {

        }

        public MatrixCursorState(int activeRow, int activeColumn, int indexWithinActiveExpression, bool editing)
        {
            ActiveRow = activeRow;
            ActiveColumn = activeColumn;
            IndexWithinActiveExpression = indexWithinActiveExpression;
            Editing = editing;
        }

        /// <summary>
        /// True only for the active entry while editing.
        /// </summary>
        public bool EntryIsEditing(int row, int column)
        {
            bool result = false;
            if (ActiveRow == row && ActiveColumn == column)
            {
                if (Editing)
                {
                    result = true;
                }
            }
            return result;
        }
    }
}
