/*
 * Draws a matrix expression as a grid of cell texts framed by two bracket lines. The grid comes
 * from a ConcreteExpressionUIStateGrid. A RowMajorTextGridElement shows every cell. When the state
 * has an editing entry, a TextExpressionElement is laid over that one cell. It is measured against
 * the cell's frame and arranged into it. Updates go through PrepareUpdate, which refreshes the
 * grid data first and then the overlay. Each measure pass measures the grid before the overlay,
 * and Draw adds the brackets after the base drawing.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.Grid;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Graphics
{
    public class MatrixElement : ExpressionContentElement
    {
        public MatrixElement
            (
            ConcreteExpressionUIStateGrid state, 
            ICurrentExpressionContext context,
            ScrollDirection parentScrollDirection,
            bool moveCursorWhenTouched,
            ThicknessF padding
            )
            : base(state, context, parentScrollDirection, moveCursorWhenTouched)
        {
            this.Padding = padding;

            // The cast gives null when the context does not implement ITappableGrid, and that null
            // is passed to the grid as is.
            var tappableGrid = context as ITappableGrid;

            var gridData = state.AsAttributedStringList();

            var content = new RowMajorTextGridElement(gridData, tappableGrid);
                content.CellPaddingX = Screen.MainScreen.ScreenCM(0.1f);
                content.CellPaddingY = Screen.MainScreen.ScreenCM(0.08f);

            this.ContentElement = content;

            // When first built, nothing is marked invalid before the overlay is set up.
            var invalidate = InvalidationTypes.None;

            this.PrepareUpdateActiveElement(state, invalidate);

            content.SetAllFont(PCLFonts.SmallishEditableExpressionFont);


        }

        /// <summary>
        /// This is the editor overlay for the cell being edited. It is null when the state has no
        /// editing entry.
        /// </summary>
        public IExpressionElement ActiveElement { get; set; } = null;

        /// <summary>
        /// The matrix reports no cursor frame of its own.
        /// </summary>
        public override System.Drawing.RectangleF GetCursorFrame()
        {
            return RectangleFAdditions.NullRect;
        }

        public Color BracketColor
        {
            get
            {
                // Falls back to red when the state has no text color.
                return ExpressionUIState.TextColor ?? Color.Red;
            }
        }

        public RowMajorTextGridElement ContentElement { get; set; } = null;

        /// <summary>
        /// Holds the editing cell in the order FrameForCell is given. It is not cleared when the
        /// editing entry goes away, but the null ActiveElement then stops it being used.
        /// </summary>
        public Point? EditingColumnAndRow { get; set; } = null;

        /// <summary>
        /// Creates the overlay the first time an editing entry appears. After that it reuses the
        /// overlay and passes it the new text state and the child invalidation.
        /// </summary>
        public void PrepareUpdateActiveElement(ConcreteExpressionUIStateGrid state, InvalidationType invalidate)
        {
            var activeElement = this.ActiveElement;
            var firstEditingEntry = state.FirstEditingEntry();
            var invalidateForChildren = invalidate.InvalidationTypeForChildren;

             if (!firstEditingEntry.HasValue)
             {
                //Null signals that we don't want to draw any editing state.
                ActiveElement = null;
             }
            else
            {
                var point = firstEditingEntry.Value;
                // The X and Y of the state's editing entry are swapped when stored.
                this.EditingColumnAndRow = new Point(point.Y, point.X);
                var underlyingState = state.ElementAt(point); //Must have at least 1 column and 1 row, so we won't get null here.
                // The cast gives null if the cell state is not a TextExpressionUIState, and that
                // value is passed on unchanged.
                var underlyingTextState = underlyingState as TextExpressionUIState;

                if (activeElement == null)
                {
                    var canEdit = true;
                    activeElement = new TextExpressionElement(underlyingTextState, this._Context, canEdit);
                    this.ActiveElement = activeElement;
                }
                else
                {
                    activeElement.PrepareUpdate(underlyingTextState, invalidateForChildren);
                }
            }
         }

        /// <summary>
        /// The grid data is refreshed before the overlay, so the two stay based on the same state.
        /// </summary>
        public void PrepareUpdate(ConcreteExpressionUIStateGrid state, InvalidationType invalidate)
        {
            var gridData = state.AsAttributedStringList();
            var invalidateForChildren = invalidate.InvalidationTypeForChildren;
            this.ContentElement.UpdateAllData(gridData, invalidateForChildren);
            
            this.PrepareUpdateActiveElement(state, invalidate);
        }

        /// <summary>
        /// Only grid states can be taken over by this element, and the override below quietly
        /// ignores any other state.
        /// </summary>
        public override bool CanUpdate(AbstractExpressionUIState state)
        {
            var result = state is ConcreteExpressionUIStateGrid;
            return result;
        }

        public override void PrepareUpdate(AbstractExpressionUIState state, InvalidationType invalidate)
        {
            var list = state as ConcreteExpressionUIStateGrid;
            if (list != null)
            {
                this.PrepareUpdate(list, invalidate);
            }
        }

        /// <summary>
        /// The size is copied from the grid element's measurement, and the available size is
        /// ignored. It is valid only after MeasureChildren has run.
        /// </summary>
        public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
        {
            var myData = ContentElement;
            var myMeasure = myData.Measured;

            var myWidth = myMeasure.Width;
            var myHeight = myMeasure.Height;
            var result = new SizeL(myWidth, myHeight);

            return result;
        }

        /// <summary>
        /// The grid comes first and the overlay last, so the overlay follows the cell text it
        /// covers.
        /// </summary>
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            var contentElement = this.ContentElement;
            var activeElement = this.ActiveElement;
            var result = new List<IElement>
            {
                contentElement,
            };
            if (activeElement != null)
            {
                result.Add(activeElement);
            }

            return result;
        }

        public override void MeasureChildren(SizeF internalAvailable)
        {
            var contentElement = this.ContentElement;
            var activeElement = this.ActiveElement;
            
            contentElement.Measure(internalAvailable);

            if (activeElement != null)
            {
                //Unlike our other children, which we simply measure with the parent's measurement, we need to choose a part of the screen to measure here.

                var editingColumnAndRow = this.EditingColumnAndRow;

                if (editingColumnAndRow != null)
                {
                    // The overlay gets exactly the size of the editing cell's frame, as the grid
                    // reports it after being measured just above.
                    var editingRect = contentElement.FrameForCell(editingColumnAndRow.Value);
                    activeElement.Measure(editingRect.Size);
                }
            }
            
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var contentElement = this.ContentElement;
            // The grid fills the whole internal area, starting at the origin.
            contentElement.Arrange(new RectangleF(0, 0, internalSize.Width, internalSize.Height));

            var activeElement = this.ActiveElement;

            if (activeElement != null)
            {
                var editingColumnAndRow = this.EditingColumnAndRow;

                if (editingColumnAndRow != null)
                {
                    var editingRect = contentElement.FrameForCell(editingColumnAndRow.Value);
                    activeElement.Arrange(editingRect);
                }
            }

        }

        /// <summary>
        /// Draws one bracket as a single path. It runs from the tip at y1 over to the vertical
        /// line, down to y2, and back out to the tip.
        /// </summary>
        public void DrawBracket(GraphicsContext g, float xEndpoints, float xVerticalLine, float y1, float y2)
        {
            g.MoveTo(xEndpoints, y1);
            g.LineTo(xVerticalLine, y1);
            g.LineTo(xVerticalLine, y2);
            g.LineTo(xEndpoints, y2);
            g.DrawPath();
        }

        /// <summary>
        /// Each bracket sits halfway into the padding on its side. With a width of 100, a height of
        /// 40 and padding of 10 on the left and right and 6 on the top and bottom: the left line is
        /// at x = -5 with tips at 5, and the right line is at 105 with tips at 95. The lines run
        /// from y = 46 to y = -3.
        /// </summary>
        public void DrawBrackets(GraphicsContext g)
        {
            var padding = this.GetPadding();
            var top = (float)padding.Top;
            var bottom = (float)padding.Bottom;
            var left = (float)padding.Left;
            var right = (float)padding.Right;

            var halfLeft = FloatAdditions.RoundToFloat(left / 2f);
            var halfTop = FloatAdditions.RoundToFloat(top / 2f);
            var halfBottom = FloatAdditions.RoundToFloat(bottom / 2f);
            var halfRight = FloatAdditions.RoundToFloat(right / 2f);
            var height = (float)this.InternalArrangedHeight();
            var width = (float)this.InternalArrangedWidth();
            var lineTop = height + halfTop;
            var lineBottom = -halfBottom;
            var xEndpoints1 = halfLeft;
            var xEndpoint1 = -halfLeft;
            var xEndpoints2 = width - halfRight;
            var xEndpoint2 = width + halfRight;

            g.SetStrokeWidthCM(0.03f);

            var color = this.BracketColor;
            g.SetColor(color);

            this.DrawBracket(g, xEndpoints1, xEndpoint1, lineTop, lineBottom);
            this.DrawBracket(g, xEndpoints2, xEndpoint2, lineTop, lineBottom);
        }

        /// <summary>
        /// The brackets are drawn after the base drawing, so they are painted over it.
        /// </summary>
        public override void Draw(GraphicsContext g)
        {
            base.Draw(g);
            DrawBrackets(g);
        }
        /// <summary>
        /// Only the overlay can show a cursor, so the notice is passed to it when it exists.
        /// </summary>
        public override void PrepareNotifyCursorChanges()
        {
            var activeElement = this.ActiveElement;
            activeElement?.PrepareNotifyCursorChanges();
        }
    }
}
