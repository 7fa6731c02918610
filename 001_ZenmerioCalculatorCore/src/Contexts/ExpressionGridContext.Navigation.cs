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
    abstract partial class ExpressionGridContext
    {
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
                    PerformUpdate();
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
