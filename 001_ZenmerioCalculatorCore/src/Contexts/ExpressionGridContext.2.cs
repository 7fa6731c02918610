using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// A customized implementation of ICurrentExpressionContext for editing grids.
    /// </summary>
    abstract internal class ExpressionGridContext : CurrentExpressionContext, IMoveFieldHorizontallyCurrentExpressionContext, ITappableGrid
    {
        /// <summary>
        /// Requests that the layout be updated.
        /// </summary>
        public abstract void RequestLayoutUpdates();

        /// <summary>
        /// Returns the token in the grid at columnAndRow... creates a an empty one ifandonly if createIfMissing is set.
        /// </summary>
        public abstract Expressions.TreeTokens.TokenExpression GetExpression(Point columnAndRow, bool createIfMissing);

        /// <summary>
        /// Sets the ActiveColumnAndRow.
        /// </summary>
        public abstract void SetActiveColumnAndRow(Point columnAndRow);

        /// <summary>
        /// Creates (or updates) the store that manages th data for columnAndRow
        /// </summary>
        public abstract Commands.GenericProperties.TokenExpressionGenericPropertyStore CreateStringStore(Point columnAndRow);

        /// <summary>
        /// Clears the content store... useful for forcing recalculation if the underlying data has changed.
        /// </summary>
        protected void ClearStore()
        {
            // Dropping the cached store makes the next GetCurrentExpression call rebuild it from
            // the current cell.
            _CurrentGenericPropertyStore = null;
        }

        /// <summary>
        /// The current point that's active in the grid.
        /// </summary>
        public Point? EditingColumnAndRow
        {
            get
            {
                return _EditingColumnAndRow;
            }
            set
            {
                // Setting the same cell again keeps the cached store, so repeated sets cost
                // nothing.
                if (value != _EditingColumnAndRow)
                {
                    _EditingColumnAndRow = value;
                    ClearStore();
                }
            }
        }

        /// <summary>
        /// The current active row.
        /// </summary>
        protected int? _EditingRow
        {
            get
            {
                return _EditingColumnAndRow?.Y;
            }
        }

        /// <summary>
        /// The current active column
        /// </summary>
        protected int? _EditingColumn
        {
            get
            {
                return _EditingColumnAndRow?.X;
            }
        }

        /// <summary>
        /// Returns a GenericPropertyStore that contains the expression that we're currently editing (from the _EditingColumnAndRow above).
        /// </summary>
        public override Commands.GenericProperties.TokenExpressionGenericPropertyStore GetCurrentExpression()
        {
            var retval = _CurrentGenericPropertyStore;
            // The store is built lazily and cached. With no active cell this returns null.
            if (retval == null)
            {
                var whichEntry = EditingColumnAndRow;
                if (whichEntry != null)
                {
                    retval = CreateStringStore(whichEntry.Value);
                    _CurrentGenericPropertyStore = retval;
                }
            }
            return retval;
        }

        /// <summary>
        /// Moves up or down in the grid.
        /// </summary>
        /// <returns>If true, then the baseclass shouldn't try to move... if cursor movement up or down (etc).</returns>
        public bool MoveUp()
        {
            var retval = MoveActiveFieldBy(0, -1);
            return retval;
        }

        /// <summary>
        /// Moves up or down in the grid.
        /// </summary>
        /// <returns>If true, then the baseclass shouldn't try to move... if cursor movement up or down (etc).</returns>
        public bool MoveDown()
        {
            var retval = MoveActiveFieldBy(0, 1);
            return retval;
        }

        /// <summary>
        /// Moves left or right in the grid.
        /// </summary>
        /// <returns>If true, then the baseclass shouldn't try to move... if cursor movement up or down (etc).</returns>
        public bool MoveFieldLeft()
        {
            var retval = MoveActiveFieldBy(-1, 0);
            return retval;
        }

        /// <summary>
        /// Moves left or right in the grid.
        /// </summary>
        /// <returns>If true, then the baseclass shouldn't try to move... if cursor movement up or down (etc).</returns>
        public bool MoveFieldRight()
        {
            var retval = MoveActiveFieldBy(1, 0);
            return retval;
        }

        /// <summary>
        /// Returns the cell a move by delta lands on, kept at non-negative coordinates. Can be overridden.
        /// </summary>
        protected virtual Point TargetPointForCursorMove(Point fromPoint, Point delta)
        {
            // Each coordinate is clamped at 0. Moving left from column 0 lands on the same cell,
            // so no move is reported.
            Point retval = fromPoint.Plus(delta);
            retval.X = System.Math.Max(retval.X, 0);
            retval.Y = System.Math.Max(retval.Y, 0);
            return retval;
        }

        /// <summary>
        /// Moves the active field by an x and y delta
        /// </summary>
        private bool MoveActiveFieldBy(Point delta)
        {
            // With no active cell, nothing moves and false is returned, so the caller can handle
            // the key itself.
            var active = EditingColumnAndRow;
            bool retval = false;
            if (active != null)
            {
                var startingPoint = active.Value;
                var endingPoint = TargetPointForCursorMove(startingPoint, delta);
                // Layout is refreshed only when the cell actually changes.
                if (endingPoint != startingPoint)
                {
                    SetActiveColumnAndRow(endingPoint);
                    RequestLayoutUpdates();
                    retval = true;
                }
            }
            return retval;
        }

        /// <summary>
        /// Moves the active field by an x and y delta
        /// </summary>
        private bool MoveActiveFieldBy(int dx, int dy)
        {
            return MoveActiveFieldBy(new Point(dx, dy));
        }

        /// <summary>
        /// Called on resume... we want a full reload.
        /// </summary>
        public override ReloadType GetDefaultReloadTypeOnResume()
        {
            // Grid data can change while the app is paused, so a full reload is needed on resume.
            return ReloadType.Full;
        }

        /// <summary>
        /// Tap a cell (i.e., set the ActiveColumnAndRow)
        /// </summary>
        public virtual void CellTapped(Point columnAndRow)
        {
            // The cell is not range-checked here. Subclasses decide how SetActiveColumnAndRow
            // treats a cell outside the grid.
            SetActiveColumnAndRow(columnAndRow);
            RequestLayoutUpdates();
        }

        /// <summary>
        /// This object is always a bookmark.
        /// </summary>
        public override bool IsBookmark()
        {
            return true;
        }

        private Point? _EditingColumnAndRow
        {
            get;
            set;
        }

        private Commands.GenericProperties.TokenExpressionGenericPropertyStore _CurrentGenericPropertyStore
        {
            get;
            set;
        }
    }
}
