namespace Zenmerio.Calculator.Core.Expressions
{
    /// <summary>
    /// When we edit a WindowModelListEditor, we can't link its
    /// state to any other editor's state. ListCursorState is
    /// the state that such an editor will remember while we edit
    /// another editor; we synchronize once via copying values
    /// into and out of both instances of ListCursorState.
    /// </summary>
    internal class ListCursorState
    {
        public int ActiveEntryIndex { get; set; }
        public int CursorIndexWithinActiveEntry { get; set; }
        public bool Editing { get; set; }
        public ListCursorState()
            : this(0, 0, false)
        {

        }
        public ListCursorState(int activeEntryIndex, int cursorIndexWithinActiveEntry, bool editing)
        {
            ActiveEntryIndex = activeEntryIndex;
            CursorIndexWithinActiveEntry = cursorIndexWithinActiveEntry;
            Editing = editing;
        }

        public bool ChildIsEditing(int childIndex)
        {
            if (Editing && ActiveEntryIndex == childIndex)
            {
                return true;
            }
            return false;
        }

        public void Update(MatrixCursorState matrixState, int rowIndex)
        {
            // ListCursorState plugs into a row of MatrixCursorState.
            if (rowIndex == matrixState.ActiveRow)
            {
                ActiveEntryIndex = matrixState.ActiveColumn;
                CursorIndexWithinActiveEntry = matrixState.IndexWithinActiveExpression;
                Editing = matrixState.Editing;
            }
            else
            {
                ActiveEntryIndex = 0;
                CursorIndexWithinActiveEntry = 0;
                Editing = false;
            }
        }
    }
}
