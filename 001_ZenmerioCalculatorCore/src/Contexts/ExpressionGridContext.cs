/*
 * Tracks the selected grid cell as a nullable point, with X as the column and Y as the row, and
 * lazily builds a token expression store for that cell. Setting EditingColumnAndRow to a different
 * point drops the cached store, so the next GetCurrentExpression call rebuilds it through
 * CreateStringStore for the new cell. Vertical moves and big horizontal moves change the selected
 * cell through SetActiveColumnAndRow, clamped at zero by TargetPointForCursorMove, and then redraw
 * with PerformUpdate. Small horizontal moves shift the text cursor inside the current cell
 * instead. A tapped cell becomes the active cell and the grid redraws.
 */
using System;
using System.Linq;

using DrawingPoint = System.Drawing.Point;
using DrawingRectangle = System.Drawing.Rectangle;

using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Expressions;

using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

using static Zenmerio.Common.Debugging.CommonDebug;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// An ExpressionGridContext manages an array of Expressions, possibly with a row or column of headings.
    /// 
    /// We really should just think of it as having an array of Cells with DisplayValues.
    /// 
    /// Typically this corresponds to a Grapher, matrix, or the Zero Browse screen.
    /// </summary>
    abstract partial class ExpressionGridContext :
        CurrentExpressionContext,
        IMoveFieldHorizontallyCurrentExpressionContext,
        IMoveFieldHorizontallyContext,
        ITappableGrid
    {
        #region Constructors
        protected ExpressionGridContext(IGetWindowModel getStore)
            : base(getStore)
        {
        }

        /// <summary>
        /// Brings the grid on screen up to date with the cells.
        /// </summary>
        public abstract void PerformUpdate();
        #endregion

        #region Properties
        /// <summary>
        /// Both helpers yield null when no cell is selected, because of the null-conditional on the
        /// nullable point.
        /// </summary>
        protected int? _EditingRow
        {
            get
            {
                int? result = _EditingColumnAndRow?.Y;
                return result;
            }
        }
        protected int? _EditingColumn
        {
            get
            {
                int? result = _EditingColumnAndRow?.X;
                return result;
            }
        }

        #endregion

        #region Misc.
        /// <summary>
        /// Nulling the cache makes GetCurrentExpression rebuild the store from EditingColumnAndRow
        /// on its next call.
        /// </summary>
        protected void ClearStore()
        {
            _CurrentGenericPropertyStore = null;
        }

        #endregion

        #region Implementation of ITappableGrid
        public virtual DrawingPoint? EditingColumnAndRow
        {
            get
            {
                return _EditingColumnAndRow;
            }
            set
            {
                var old = _EditingColumnAndRow;
                // Nullable comparison: null against null counts as unchanged, and null against a
                // point counts as changed. Re-setting the same cell keeps the existing store
                // instead of rebuilding it.
                if (value != old)
                {
                    //only set if changed!
                    _EditingColumnAndRow = value;

                    //clear the token expression store so we don't use any of the old stuff
                    ClearStore();
                }
            }
        }

        #endregion

        #region Reloading
        public override ReloadType GetDefaultReloadTypeOnResume()
        {
            return ReloadType.None;
        }
        #endregion

        #region IMoveFieldHorizontallyCurrentExpressionContext implementation
        /// <summary>
        /// With big set, the selected cell moves by the rounded delta when moving right, or when
        /// moving left while the column is above 0. In every other case the text cursor inside the
        /// current cell moves by that delta instead: small moves, a big left move at column 0, and
        /// a big left move with no cell selected. For example, -1 with big at column 0 moves the
        /// cursor one step left. Math.Round rounds halves to even, so 0.5 gives 0; that move passes
        /// the &gt; 0 test and then returns false because the cell does not change.
        /// </summary>
        public bool MoveHorizontal(double negativeIsLeft, bool big, bool really)
        {
            bool result = false;

            bool done = false;
            int delta = (int) Math.Round(negativeIsLeft);
            if (big)
            {
                var col = EditingColumnAndRow;
                if (negativeIsLeft > 0 || (col != null && col.Value.X > 0))
                {
                    result = MoveFieldHorizontal(delta, really);
                    done = true;
                }
            }

            if (!done)
            {
                result = TokenExpressionCursorMovers.Delta(delta).MoveCursor(this, really, CursorIndexLegalityTesters.Default, true);
            }

            return result;
        }
        #endregion

        #region Access to expressions
        /// <summary>
        /// Redraws right after selecting, so the tapped cell shows as active.
        /// </summary>
        public virtual void CellTapped(DrawingPoint columnAndRow)
        {
            SetActiveColumnAndRow(columnAndRow);
            PerformUpdate();
        }

        /// <summary>
        /// Creates the store for the selected cell on first use and caches it until
        /// EditingColumnAndRow changes or ClearStore runs. With no cell selected it stays null,
        /// which CanPaste treats as not pastable.
        /// </summary>
        public override TokenExpressionGenericPropertyStore GetCurrentExpression()
        {
            var result = _CurrentGenericPropertyStore;
            if (result == null)
            {
                var point = EditingColumnAndRow;
                if (point != null)
                {
                    result = CreateStringStore(point.Value);
                    _CurrentGenericPropertyStore = result;
                }

            }
            return result;
        }
        #endregion

        #region Moving cells cursors
        /// <summary>
        /// big multiplies the step by 5 before rounding: 1.0 with big moves 5 rows down, while -0.3
        /// without big rounds to 0 and moves nothing. really is passed as both update and really,
        /// so a dry run neither moves nor redraws.
        /// </summary>
        public bool MoveVertical(double negativeIsUp, bool big, bool really)
        {
            int scale = big ? 5 : 1;
            int delta = (int) Math.Round(negativeIsUp * scale);
            return MoveActiveFieldBy(0, delta, really, really);
        }
        public bool MoveFieldHorizontal(int negativeIsLeft, bool really)
        {
            return MoveActiveFieldBy(negativeIsLeft, 0, really, really);
        }

        /// <summary>
        /// Adds the delta and clamps both coordinates at 0, with no upper bound. For example, (1,2)
        /// plus (-3,0) becomes (0,2). Overrides can impose further limits.
        /// </summary>
        protected virtual DrawingPoint TargetPointForCursorMove(DrawingPoint fromPoint, DrawingPoint delta)
        {
            var newPoint = fromPoint.Plus(delta);
            newPoint.X = Math.Max(newPoint.X, 0);
            newPoint.Y = Math.Max(newPoint.Y, 0);
            return newPoint;
        }
        /// <summary>
        /// Returns true whenever the clamped target differs from the current cell, even when really
        /// is false, so callers can probe whether a move would succeed. It returns false and does
        /// nothing when no cell is selected or when clamping lands back on the current cell.
        /// </summary>
        private bool MoveActiveFieldBy(DrawingPoint delta, bool update, bool really)
        {
            bool result = false;

            var current = EditingColumnAndRow;
            if (current != null)
            {
                var currentValue = current.Value;
                var newPoint = TargetPointForCursorMove(currentValue, delta);
                if (newPoint != currentValue)
                {
                    if (really)
                    {
                        SetActiveColumnAndRow(newPoint);
                    }

                    if (update)
                    {
                        PerformUpdate();
                    }

                    result = true;
                }
            }

            return result;
        }
        private bool MoveActiveFieldBy(int dx, int dy, bool update, bool really)
        {
            return MoveActiveFieldBy(new DrawingPoint(dx, dy), update, really);
        }
        #endregion

        #region Bookmarking
        public override bool IsBookmark()
        {
            //this is general and basic, so return true
            return true;
        }
        #endregion
    }
}
