/*
 * Hosts a column-major text grid plus at most one expression element laid over the cell being
 * edited. UpdateText writes a cell's text into the grid, then either replaces the overlay when the
 * active cell changes or updates it in place. Measuring and arranging handle the grid first, then
 * fit the overlay to FrameForCell of ActiveCell, so ActiveCell and ActiveElement must agree. The
 * keyboard context is held weakly and is given only to top-row overlays.
 */
using Zenmerio.Common.Graphics;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics.Grid;
using System;
using System.Collections.Generic;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Commands;
using System.Drawing;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Graphics.Grid
{
    //content
    internal partial class EditableTextGridScrollContentElement : ScrollContentElement
    {
        /// <summary>
        /// Reads the keyboard context through the weak reference set in the constructor.
        /// </summary>
        IExternalKeyboard TryGetContext()
        {
            return this.ContextReference.TryGetTarget();
        }

        /// <summary>
        /// Row 0 gets its own style sheet, and every other row shares the second one.
        /// </summary>
        public IStyleSheet GetStyleSheet(bool topRow)
        {
            if (topRow)
            {
                return Zenmerio.Calculator.Core.CalculatorStyleSheets.DatasetTopRow;
            }

            return Zenmerio.Calculator.Core.CalculatorStyleSheets.DatasetNotTopRow;
        }


        /// <summary>
        /// Builds the grid child from the string columns, applies the Stats text-grid style and
        /// makes it ContentElement.
        /// </summary>
        void CreateContentElement(List<List<string>> textColumns, ITappableGrid context)
        {
            ColumnMajorTextGridElement gridElement = new ColumnMajorTextGridElement(this, textColumns, context);
            var style = TextGridElementStyle.Stats;
            TextGridElementSetup.SetupTextGridElement(gridElement, style);
            this.ContentElement = gridElement;
        }
        public EditableTextGridScrollContentElement(
                ScrollElement parent, List<List<string>> textColumns,
                ITappableGrid context,
                IExternalKeyboard systemKeypressContext)
            : base(parent)
        {
            this.CreateContentElement(textColumns, context);

            // A weak reference does not keep the keyboard context alive on this element's behalf.
            this.ContextReference = new WeakReference<IExternalKeyboard>(systemKeypressContext);
        }

        /// <summary>
        /// Returns true only when a different list instance is passed, since
        /// GridElement.UpdateAllData compares by reference.
        /// </summary>
        public bool UpdateAllContent(List<List<string>> textColumns, InvalidationTime invalidateIfChanged)
        {
            return ContentElement.UpdateAllData(textColumns, invalidateIfChanged);
        }

        /// <summary>
        /// The keyboard is hidden only when asked and an element exists, but ActiveElement is
        /// cleared in every case.
        /// </summary>
        public void RemoveActiveElement(bool hideKeyboard)
        {
            var previousActiveElement = this.ActiveElement;
            if (hideKeyboard && previousActiveElement != null)
            {
                Common.Notifications.SystemKeyboardNotifier.HideSystemKeyboard(true);
            }
            this.RemoveNativeChild(previousActiveElement);
            
            this.ActiveElement = null;
        }

        /// <summary>
        /// The grid always comes first. The active element is listed after it only when it is an
        /// IExpressionElement.
        /// </summary>
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var gridElement = this.ContentElement;
            var expressionElement = this.ActiveElement as IExpressionElement;
            var ret = new List<IElement>();
            ret.Add(gridElement);
            if (expressionElement != null)
            {
                ret.Add(expressionElement);
            }

            return ret;
        }

        /// <summary>
        /// Does nothing unless there is both an active cell and an expression element. The
        /// available size is the size of that cell's frame.
        /// </summary>
        public void MeasureActiveCell()
        {
            var gridElement = this.ContentElement;
            var activeCell = this.ActiveCell;
            var expressionElement = this.ActiveElement as IExpressionElement;
            if (activeCell.HasValue && expressionElement != null)
            {
                var columnAndRow = activeCell.Value;
                var availRect = gridElement.FrameForCell(columnAndRow);

                expressionElement.Measure(availRect.Size);
            }
        }

        /// <summary>
        /// The grid is measured before the active cell, whose size is taken from the grid's cell
        /// frame.
        /// </summary>
        public override void MeasureChildren(SizeF internalAvailable)
        {
            this.ContentElement?.Measure(internalAvailable);
            this.MeasureActiveCell();
        }

        /// <summary>
        /// Unlike MeasureActiveCell, this only needs some ActiveElement, not an IExpressionElement.
        /// </summary>
        public void ArrangeActiveCell()
        {
            var gridElement = this.ContentElement;
                var expressionElement = this.ActiveElement;
                if (expressionElement != null)
                {
                var activeCell = this.ActiveCell;
                if (activeCell.HasValue)
                {
                    var columnAndRow = activeCell.Value;
                    var availRect = gridElement.FrameForCell(columnAndRow);

                    expressionElement.Arrange(availRect);
                }
            }
        }

        /// <summary>
        /// The grid fills the whole internal size, and then the overlay is placed on its cell.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            this.ContentElement.Arrange(internalSize.ToRectangleF());

            this.ArrangeActiveCell();
        }

        /// <summary>
        /// Own size is the grid's measured size, so the overlay never enlarges the content.
        /// </summary>
        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
        {
            return this.ContentElement.Measured;
        }

        /// <summary>
        /// The state is styled for its row, and its raw display text is written into the grid
        /// without invalidating.
        /// </summary>
        public void UpdateText(Point columnAndRow, TextExpressionUIState state)
        {
            var isTopRow = (columnAndRow.GetRow() == 0);
            var style = this.GetStyleSheet(isTopRow);
            style.Apply(state);
            var previousActiveCell = this.ActiveCell;
            this.ContentElement.UpdateDatum(columnAndRow, state.GetRawDisplayText(), false);
            // Example: with previous cell (2,3), a new (2,3) goes to the update branch, while
            // (2,0) or no previous cell builds a new overlay.
            if ((!previousActiveCell.HasValue) || (previousActiveCell.Value != columnAndRow))
            {
                // For rows other than the top, the keyboard is hidden here even without a previous
                // overlay.
                if (!isTopRow)
                {
                    Common.Notifications.SystemKeyboardNotifier.HideSystemKeyboard(true);
                }
                this.RemoveActiveElement(!isTopRow);
                var autoScrollDirection = ScrollDirection.Vertical;
                var touchMode = ExpressionTouchHandlings.None;
                var newExpressionElement = Graphics.ExpressionElementFactories.ScrollingExpressionElement(this, state, null, autoScrollDirection, touchMode);
                this.ActiveElement = newExpressionElement;

                var newExpressionElementContent = newExpressionElement.ContentElement;
                // Only top-row overlays request the system keyboard, using the weakly held
                // context; other rows pass null.
                if (isTopRow)
                {
                    var context = this.TryGetContext();
                    newExpressionElementContent.SetWantsSystemKeyboard(context);
                }
                else
                {
                    newExpressionElementContent.SetWantsSystemKeyboard(null);
                }
                // ActiveCell must be set before measuring and arranging, because both read it to
                // find the cell frame.
                this.ActiveCell = columnAndRow;
                this.MeasureActiveCell();
                this.ArrangeActiveCell();
                // The overlay is added after it is laid out, and the grid is invalidated so the
                // written datum is redrawn.
                this.AddNativeChild(newExpressionElement);
                this.ContentElement.InvalidateTree();
            }
            else
            {
                // Same cell as before: the existing overlay gets the new state immediately, and
                // the grid datum was already written above.
                var expressionElement = this.ActiveElement;
                var now = InvalidationTimes.Now;
                expressionElement.Update(state, now);
            }
        }
    }
}
