using System;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Editors;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Matrix;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// Abstract editor for one matrix, or one system of equations, in a grid. Subclasses supply the
    /// stored expression, the UI state and the resize key bindings. Matrix is null until
    /// CreateTEMatrix or the setter fills it, and the members that read its size or cells need it
    /// set first.
    /// </summary>
    abstract class GenericEditMatrixContext : ExpressionGridContext, ISave, IClearAllActionContext, IGetKeyboard {
        /// <summary>
        /// The matrix being edited, taken apart from UserExpression by CreateTEMatrix and put back
        /// by SaveMyMatrix.
        /// </summary>
        public TokenExpressionMatrix Matrix { get; set; }

        public abstract UserExpression UserExpression { get; }

        /// <summary>
        /// The resize mode of this editor: Resize for a matrix, ResizeSystem for a system of
        /// equations.
        /// </summary>
        public abstract MatrixEditMode GetResizeMode();

        public abstract IExpressionUIState GetUIState();

        protected abstract ICalculatorBindingTable GetResizeBindingTable();

        /// <summary>
        /// Change it only through SetMode, so that the element's display follows the mode.
        /// </summary>
        private MatrixEditMode Mode { get; set; }

        /// <summary>
        /// Built on first use by GetResizeActionManager and then reused for the life of this
        /// context.
        /// </summary>
        private CalculatorActionManager _ResizeActionManager;

        /// <summary>
        /// The edited cell's store as it was made, with the cell's text and cursor then: while
        /// they are unchanged the cell's value is as it was entered.
        /// </summary>
        private TokenExpressionGenericPropertyStore _EnteredCell;
        private string _EnteredCellText;
        private int _EnteredCellCursor;

        /// <summary>
        /// The decimal point and DotI count as digits here, so they also replace an entered value
        /// instead of being appended to it.
        /// </summary>
        private static readonly string[] DigitKeyNames = {
            ButtonNames.Digit0, ButtonNames.Digit1, ButtonNames.Digit2, ButtonNames.Digit3, ButtonNames.Digit4,
            ButtonNames.Digit5, ButtonNames.Digit6, ButtonNames.Digit7, ButtonNames.Digit8, ButtonNames.Digit9,
            ButtonNames.DecimalPoint, ButtonNames.DotI
        };

        /// <summary>
        /// The first digit typed into a cell whose value is as it was entered replaces the value,
        /// as a new entry (it was appended to it: 0 then 1 gave 01); so does (-) on a 0, which
        /// starts a negative entry. After an edit or a cursor move in the cell, such as ← or →,
        /// keys act at the cursor.
        /// </summary>
        public override void FireAction(IAction action, object data = null) {
            if (action is KeyAction key) {
                TokenExpressionGenericPropertyStore cell = GetCurrentExpression();
                TokenExpression value = cell?.Value;
                // All four snapshot checks must hold: same store, same text and same cursor. For
                // example, entering a cell holding "5" with the cursor at 1 and pressing Digit3
                // clears the value, and the base handler then types 3, giving "3". Pressing ←
                // first moves the cursor off 1, so 3 is inserted at the cursor instead.
                if (cell != null && cell == _EnteredCell && value.GetDisplayString() == _EnteredCellText
                    && value.GetCursorLogicalIndex() == _EnteredCellCursor
                    && (DigitKeyNames.Contains(key.KeyName) || (key.KeyName == ButtonNames.AddSubtract && _EnteredCellText == "0"))) {
                    // Only empties the value; the key itself is still handled below by the base
                    // class.
                    value.Clear();
                }
            }
            base.FireAction(action, data);
        }

        public override void SetActiveColumnAndRow(Point columnAndRow) {
            // Storing the point then redrawing makes the newly chosen cell show as active at once.
            EditingColumnAndRow = columnAndRow;
            PerformUpdate();
        }

        public override Point? EditingColumnAndRow {
            get {
                // The stored point is clamped to the matrix on every read. For example, in a
                // matrix of 3 columns and 2 rows, (5, -1) becomes (2, 0). The clamped point is
                // written back, so a cell left outside after a resize is corrected the next time
                // it is read.
                Point? columnAndRow = base.EditingColumnAndRow;
                if (columnAndRow != null) {
                    int nColumns = GetMatrix().NColumns;
                    int nRows = GetMatrix().NRows;
                    Point valueAfter = new Point(columnAndRow.Value.X.RestrictToRange(0, nColumns - 1),
                        columnAndRow.Value.Y.RestrictToRange(0, nRows - 1));
                    if (columnAndRow != valueAfter) {
                        columnAndRow = valueAfter;
                        EditingColumnAndRow = valueAfter;
                    }
                }
                return columnAndRow;
            }

            set {
                base.EditingColumnAndRow = value;
            }
        }

        protected override String GetEnterKeypressHelpText() {
            return "Right paren if needed; otherwise save";
        }

        public override TokenExpression GetExpression(Point columnAndRow, bool createIfMissing) {
            // Cells are indexed by row first, then by column, so Y comes before X. The
            // createIfMissing flag is not consulted.
            return Matrix[columnAndRow.Y][columnAndRow.X];
        }

        public TokenExpressionMatrix GetMatrix() {
            return Matrix;
        }

        public GenericMatrixEditElement GetGenericMatrixEditElement() {
            return GetCacheElement() as GenericMatrixEditElement;
        }

        public override TokenExpressionGenericPropertyStore CreateStringStore(Point columnAndRow) {
            TokenExpression token = GetExpression(columnAndRow, true);
            Func<IExpressionUIState, TokenExpression, IExpressionUIState> convertFunc
                = (recycleMe, te) => ExpressionUIStateFactories.Text.SpecificFromToken(te, this, true, null, recycleMe as TextExpressionUIState);
            // The store calls PerformUpdate whenever its value changes, so each edit in the cell
            // redraws the grid.
            TokenExpressionGenericPropertyStore cell = TokenExpressionGenericPropertyStores.Create(
                stateGetter => PerformUpdate(),
                convertFunc, token);
            // The snapshot taken here is what FireAction compares against. It marks a freshly
            // opened cell as "as entered" until its text or cursor moves.
            _EnteredCell = cell;
            _EnteredCellText = cell.Value.GetDisplayString();
            _EnteredCellCursor = cell.Value.GetCursorLogicalIndex();
            return cell;
        }

        public void CreateTEMatrix() {
            // Parses the user's stored expression into rows and columns of cell expressions. Edits
            // then act on this copy until SaveMyMatrix.
            TokenExpressionMatrix result = TokenExpressionMatrix.FromTokenExpression(UserExpression.Expression);
            Matrix = result;
        }

        protected GenericEditMatrixContext(IGetWindowModel getWindow) : base(getWindow) { }

        public void SaveMyMatrix() {
            TokenExpression readyForStorage = TokenExpressions.Matrix(Matrix);
            // UserExpression has no setter, so the rebuilt matrix expression is put into the
            // existing Expression object.
            UserExpression.Expression.BecomeClone(readyForStorage);
        }

        public void SaveToTable() {
            // The matrix is written back into UserExpression first, so the store saves the edited
            // values.
            SaveMyMatrix();
            GetExpressionStore().SaveMatrices(GetWindowModel());
        }

        /// <summary>
        /// Both resize modes use the resize binding table. Any unknown mode falls back to ordinary
        /// cell editing.
        /// </summary>
        protected override IActionManager GetActionManager() {
            // Default mode and any unlisted mode both use ordinary cell editing.
            switch (GetMode()) {
                case MatrixEditMode.Default:
                    return base.GetActionManager();
                case MatrixEditMode.Resize:
                case MatrixEditMode.ResizeSystem:
                    return GetResizeActionManager();
                default:
                    return base.GetActionManager();
            }
        }

        protected CalculatorActionManager GetResizeActionManager() {
            if (_ResizeActionManager == null) {
                _ResizeActionManager = new CalculatorActionManager();
                // Bindings are set up once, against this context and its help manager. Later
                // resize keys reuse them.
                GetResizeBindingTable().SetupBindings(_ResizeActionManager, null, this, HelpManager);
            }
            return _ResizeActionManager;
        }

        public override DeletionStrategy GetDeletionStrategy() {
            return DeletionStrategies.ListEditor;
        }

        public MatrixEditMode GetMode() {
            return Mode;
        }

        public void SetMode(MatrixEditMode mode) {
            Mode = mode;
            // The element may not exist yet. In that case only the mode is stored, and the display
            // is not told.
            GetGenericMatrixEditElement()?.SetMode(mode, true);
        }

        public override void CellTapped(Point columnAndRow) {
            base.CellTapped(columnAndRow);
        }

        /// <summary>
        /// Brings an editing point that lies outside the matrix back to the nearest cell, then
        /// places the cursor in that cell. The target index is the cursor position from before the
        /// edit.
        /// </summary>
        public void CheckCursorLegality(int targetCursorIndexAfter) {
            if (EditingColumnAndRow is Point columnAndRow) {
                TokenExpressionMatrix matrix = Matrix;
                int nColumns = matrix.NColumns;
                int nRows = matrix.NRows;
                int col = columnAndRow.X;
                int row = columnAndRow.Y;
                bool changed = false;
                if (row < 0) {
                    row = 0;
                    // Coming from above the first row puts the cursor at the start of the cell.
                    targetCursorIndexAfter = 0;
                    changed = true;
                }
                if (row >= nRows) {
                    row = nRows - 1;
                    // Coming from below the last row puts the cursor at the end. int.MaxValue is
                    // reduced to the cell's length further down.
                    targetCursorIndexAfter = int.MaxValue;
                    changed = true;
                }
                if (col < 0) {
                    col = 0;
                    changed = true;
                }
                if (col >= nColumns) {
                    col = nColumns - 1;
                    changed = true;
                }
                if (changed) {
                    // Drops the store for the old cell, so that GetCurrentExpression returns the
                    // cell now being edited.
                    ClearStore();
                    TokenExpression te = GetCurrentExpression().Value;
                    // For example, with a target of int.MaxValue and a cell of length 4, the
                    // cursor goes to 4.
                    targetCursorIndexAfter = Math.Min(te.GetCursorLength(), targetCursorIndexAfter);
                    te.SetCursorLogicalIndex(targetCursorIndexAfter);
                }
            }
        }

        private int GetLogicalCursorIndex() {
            int result = 0;
            // With no cell being edited, the index is 0.
            TokenExpression? currentTokenExpression = GetCurrentExpression()?.Value;
            if (currentTokenExpression != null) {
                result = currentTokenExpression.GetCursorLogicalIndex();
            }
            return result;
        }

        public void PerformMatrixEdit(Action<TokenExpressionMatrix> edit) {
            // Order matters: the cursor is read before the edit changes the cells. The point and
            // cursor are then checked against the new size, and only then is the grid redrawn.
            int cursorIndexBefore = GetLogicalCursorIndex();
            TokenExpressionMatrix matrix = Matrix;
            edit(matrix);
            CheckCursorLegality(cursorIndexBefore);
            PerformUpdate();
        }

        public override void PerformUpdate() {
            // Assumes the cache element is a GenericMatrixEditElement; the result is used without
            // a null check.
            GenericMatrixEditElement genericMatrixEdit = GetGenericMatrixEditElement();
            ExpressionElement<DummyTreeOwningExpressionContentElement> matrix = genericMatrixEdit.Matrix;
            IExpressionUIState state = GetUIState();
            InvalidationTime time = InvalidationTimes.Now;
            // The element's style sheet is set on the state before Update, so the matrix is drawn
            // with that style.
            state.SetStyleSheet(genericMatrixEdit.GetStyleSheet());
            (matrix).Update(state, time);
        }

        public void RemoveLastColumn() {
            PerformMatrixEdit(m => MatrixEditor.RemoveLastColumn(m));
        }

        public void RemoveLastRow() {
            PerformMatrixEdit(m => MatrixEditor.RemoveLastRow(m));
        }
        public void AddRow() {
            PerformMatrixEdit(m => MatrixEditor.AddRow(m, false));
        }
        public void AddColumn() {
            PerformMatrixEdit(m => MatrixEditor.AddColumn(m, false));
        }
        public void RemoveColumn(int index) {
            PerformMatrixEdit(m => MatrixEditor.RemoveColumn(m, index));
        }
        public void InsertColumn(int atIndex) {
            PerformMatrixEdit(m => MatrixEditor.InsertColumn(m, atIndex, false));
        }
        public virtual void ClearAll() {
            PerformMatrixEdit(m => m.ClearAll());
        }

        /// <summary>
        /// Horizontal moves wrap between rows, and vertical moves stop at the edges. For example,
        /// with 3 columns and 2 rows, left from (0,1) goes to (2,0) and right from (2,0) goes to
        /// (0,1). Left from (0,0) and right from (2,1) stay where they are.
        /// </summary>
        protected override Point TargetPointForCursorMove(Point fromPoint, Point delta) {
            Point newPoint = fromPoint.Plus(delta);
            int cols = Matrix.NColumns, rows = Matrix.NRows;
            if (newPoint.X < 0) {
                if (newPoint.Y > 0) {
                    newPoint.X = cols - 1;
                    --newPoint.Y;
                } else {
                    newPoint.X = 0;
                }
            }
            if (newPoint.X >= cols) {
                if (newPoint.Y < rows - 1) {
                    newPoint.X = 0;
                    ++newPoint.Y;
                } else {
                    newPoint.X = cols - 1;
                }
            }
            // Only Y is clamped here, because X was already kept in range by the wrap checks
            // above.
            newPoint.Y = newPoint.Y.RestrictToRange(0, rows - 1);
            return newPoint;
        }

        public KeyboardElement? GetKeyboardElement() {
            // Returns null when the cache element does not provide a keyboard.
            return (GetCacheElement() as IGetKeyboard)?.GetKeyboardElement();
        }
    }
}
