/*
 * Generic grid layout and border drawing over rows and columns of data; subclasses choose the data
 * orientation, datum sizing and cell drawing. Each column step is its content width plus padding
 * on both sides plus one border. Each row step is a shared content height plus padding on both
 * sides plus one border. Column widths are cached in ColumnContentWidths, where -1 means not yet
 * computed. Setting Data resizes that cache, ClearLayout resets it, and GetColumnContentWidth asks
 * the subclass to compute an entry when it meets -1.
 */
namespace Zenmerio.Common.Graphics.Grid {
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    public abstract class GridDrawer<TData> : IGridDrawer {
        /// <summary>
        /// The width list must exist before Data is assigned, because the Data setter sizes it from
        /// NColumns.
        /// </summary>
        public GridDrawer(List<List<TData>> data) {
            ColumnContentWidths = new List<int>();
            Data = data;
        }

        public int MinDrawingRows { get; set; }
        public int MinDrawingColumns { get; set; }
        public int ColumnBorderWidth { get; set; }
        public int RowBorderHeight { get; set; }
        public int CellPaddingY { get; set; }
        public int CellPaddingX { get; set; }

        /// <summary>
        /// Example: row height 20, border 1 and padding 3 give 20 + 1 + 6 = 27.
        /// </summary>
        public int GetRowDY() {
            var rowHeight = RowContentHeight;
            var rowBorderHeight = RowBorderHeight;
            var paddingY = CellPaddingY;
            var paddingY2 = 2 * paddingY;
            return rowHeight + rowBorderHeight + paddingY2;
        }

        /// <summary>
        /// Example: width 50, padding 4 and border 2 give 50 + 8 + 2 = 60.
        /// </summary>
        public int GetColumnDX(int iColumn) {
            var columnWidth = GetColumnContentWidth(iColumn);
            var columnBorderWidth = ColumnBorderWidth;
            var paddingX = CellPaddingX;
            var paddingX2 = 2 * paddingX;
            return columnWidth + paddingX2 + columnBorderWidth;
        }

        public abstract int NRows { get; }
        public abstract int NColumns { get; }

        /// <summary>
        /// Counts one more border than columns for the outer edge; widths 50 and 30, padding 4,
        /// border 2 give 16 + 6 + 80 = 102.
        /// </summary>
        public int GetContentWidth() {
            var paddingX = CellPaddingX;
            var columnBorderWidth = ColumnBorderWidth;
            var nColumns = NDrawingColumns;
            var paddingX2 = paddingX * 2;
            var result = nColumns * paddingX2 + columnBorderWidth * (nColumns + 1);
            for (int iColumn = 0; iColumn < nColumns; iColumn++) {
                var columnWidth = GetColumnContentWidth(iColumn);
                result += columnWidth;
            }
            return result;
        }

        /// <summary>
        /// Same scheme with the shared row height; 3 rows, padding 3, border 1 and height 20 give
        /// 18 + 4 + 60 = 82.
        /// </summary>
        public int GetContentHeight() {
            var paddingX = CellPaddingX;
            var paddingY = CellPaddingY;
            var rowBorderHeight = RowBorderHeight;
            var nRows = NDrawingRows;
            return nRows * 2 * paddingY + rowBorderHeight * (nRows + 1) + nRows * RowContentHeight;
        }

        /// <summary>
        /// Starts after the leading border and adds each earlier column's full step; the width is
        /// the step minus one border. With steps of 60 and border 2, column 1 starts at 62 and is
        /// 58 wide.
        /// </summary>
        public virtual Interval XIntervalForColumn(int iColumn) {
            var borderWidth = ColumnBorderWidth;
            var x0 = (float) borderWidth;
            for (var iCol2 = 0; iCol2 < iColumn; iCol2++) {
                var dx = GetColumnDX(iCol2);
                x0 += dx;
            }
            var width = GetColumnDX(iColumn) - borderWidth;
            return new Interval(x0, width);
        }

        /// <summary>
        /// Rows share one step, so with step 27 and border 1 row 2 starts at 55 and is 26 high.
        /// </summary>
        public virtual Interval YIntervalForRow(int iRow) {
            var borderHeight = RowBorderHeight;
            var dy = GetRowDY();
            var y0 = borderHeight + iRow * dy;
            var height = dy - borderHeight;
            return new Interval(y0, height);

        }

        public RectangleF FrameForCell(Point columnAndRow) {
            var xInterval = XIntervalForColumn(columnAndRow.X);
            var yInterval = YIntervalForRow(columnAndRow.Y);
            return RectangleFAdditions.FromIntervals(xInterval, yInterval);
        }

        /// <summary>
        /// Indices past the cache fall back to the minimum width; a value of -1 from either source
        /// is computed by the subclass.
        /// </summary>
        public int GetColumnContentWidth(int columnIndex) {
            var myContentWidths = ColumnContentWidths;
            var minimumColumnContentWidth = MinimumColumnContentWidth;
            int contentWidth;
            if (columnIndex < myContentWidths.Count) {
                contentWidth = myContentWidths[columnIndex];
            } else {
                contentWidth = minimumColumnContentWidth;
            }
            if (contentWidth == -1) {
                contentWidth = ComputeColumnContentWidth(columnIndex);
            }
            return contentWidth;
        }

        public int MinimumColumnContentWidth { get; set; }
        protected abstract int ComputeColumnContentWidth(int columnIndex);

        private List<List<TData>> _Data { get; set; }
        public List<List<TData>> Data {
            get => _Data;
            // Pads the cache with -1 or trims it from the end so it holds one entry per column;
            // entries that remain keep their previous values.
            set {
                _Data = value;
                var nColumns = NColumns;
                while (nColumns > ColumnContentWidths.Count) {
                    ColumnContentWidths.Add(-1);
                }
                while (nColumns < ColumnContentWidths.Count) {
                    ColumnContentWidths.RemoveAt(ColumnContentWidths.Count - 1);
                }
            }
        }

        public int RowContentHeight { get; set; }
        public List<int> ColumnContentWidths { get; set; }

        public virtual int GetExtraRows() {
            return 0;
        }

        public virtual int GetExtraColumns() {
            return 0;
        }

        /// <summary>
        /// Drawing counts are at least the data counts, so empty rows or columns can be drawn
        /// beyond the data.
        /// </summary>
        public int NDrawingRows {
            get {
                var nMinimumRows = MinDrawingRows;
                var nRows = NRows;
                return Math.Max(nMinimumRows, nRows);
            }
        }

        public int NDrawingColumns {
            get {
                var nColumns = NColumns;
                var nMinimumColumns = MinDrawingColumns;
                return Math.Max(nColumns, nMinimumColumns);
            }
        }

        /// <summary>
        /// Shifts by half a border using integer division, divides by the row step and clamps to
        /// the data rows. Step 27, border 1 and y 60 give row 2; with no data rows the result is
        /// -1.
        /// </summary>
        public int RowForScreenY(float screenY) {
            var dy = GetRowDY();
            var borderMidY = RowBorderHeight / 2;
            var result = (int)((screenY - borderMidY) / dy);
            if (result < 0) {
                result = 0;
            }
            var nRows = NRows;
            if (result >= nRows) {
                result = nRows - 1;
            }
            return result;
        }

        /// <summary>
        /// Walks right while x passes the current column's right edge, never beyond the last
        /// column. Steps 60, border 2 and x 130 pass the edges 61 and 121, giving column 2 when the
        /// grid has at least three columns.
        /// </summary>
        public int ColumnForScreenX(float screenX) {
            int nColumnsToMove = 0;
            var nColumns = NColumns;
            if (nColumns > 0) {
                var screenCellWidth = GetColumnDX(0);
                var xScanner = ColumnBorderWidth / 2 + screenCellWidth;
                while (nColumnsToMove < nColumns - 1 && screenX > xScanner) {
                    nColumnsToMove++;
                    var thisScreenCellWidth = GetColumnDX(nColumnsToMove);
                    xScanner += thisScreenCellWidth;
                }
            }
            return nColumnsToMove;
        }

        public virtual SizeF DoUnadjustedMeasure(SizeF internalAvailable) {
            var width = GetContentWidth();
            var height = GetContentHeight();
            return new SizeF(width, height);
        }

        /// <summary>
        /// Marks every cached width as not computed, so the next lookup recomputes it.
        /// </summary>
        public virtual void ClearLayout() {
            var columnContentWidths = ColumnContentWidths;
            for (int i = 0, n = columnContentWidths.Count; i < n; i++) {
                columnContentWidths[i] = -1;
            }
        }

        public abstract TData NewEmptyDatum();
        public abstract SizeF ContentSizeForDatum(TData datum);
        public abstract void DrawDatum(GraphicsContext g, TData datum, RectangleF rect, int rowIndex);
        public abstract bool DatumIsEmpty(TData datum);
        public abstract bool DataAreEqual(TData datum1, TData datum2);


        public abstract bool UpdateDatum(Point columnAndRow, TData datum, bool invalidateIfChanged);

        public Color BorderColor { get; set; }

        /// <summary>
        /// Draws only when the column border width is positive, and uses that width for the row
        /// lines as well; there is one more line than drawing columns or rows.
        /// </summary>
        public virtual void DrawBorder(GraphicsContext g) {
            var columnBorderWidth = ColumnBorderWidth;
            if (columnBorderWidth > 0) {
                var nColumns = NDrawingColumns;
                var nRows = NDrawingRows;
                var contentWidth = GetContentWidth();
                var contentHeight = GetContentHeight();
                var dy = GetRowDY();
                var columnBorderColor = BorderColor;
                g.SetStrokeWidth(columnBorderWidth);
                // Draw column lines
                var x = 0;
                for (var iColumn = 0; iColumn <= nColumns; iColumn++) {
                    g.DrawLine(
                        (float)x,
                        0f,
                        (float)x,
                        contentHeight,
                        columnBorderColor);
                    // No step is added after the final line, which has no column to its right.
                    if (iColumn < nColumns) {
                        var dx = GetColumnDX(iColumn);
                        x += dx;
                    }
                }
                var y = 0;
                for (var iRow = 0; iRow <= nRows; iRow++) {
                    g.DrawLine(
                        0f,
                        (float)y,
                        contentWidth,
                        (float)y,
                        columnBorderColor);
                    y += dy;
                }
            }
        }

        public virtual void PreDraw(GraphicsContext g) {

        }

        public abstract void Draw(GraphicsContext g, RectangleF rect);
    }
}
