/*
 * Grid drawer whose data is a list of rows, each holding cells and allowed to differ in length.
 * The row count is the number of rows and the column count the longest row. Draw walks the drawing
 * rows and places each row's cells left to right by column step. A column's width is its widest
 * datum, stored in the inherited cache. UpdateDatum grows the data, the cache and the minimum
 * drawing counts to fit a cell before setting it.
 */
namespace Zenmerio.Common.Graphics.Grid {
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    using Contexts;

    public abstract class RowMajorGridDrawer<TData> : GridDrawer<TData> {
        public override int NRows => Data.Count;

        /// <summary>
        /// Scans every row on each access; an empty data list gives 0.
        /// </summary>
        public override int NColumns {
            get {
                int maxColumns = 0;
                foreach (var row in Data) {
                    maxColumns = Math.Max(maxColumns, row.Count);
                }
                return maxColumns;
            }
        }

        public RowMajorGridDrawer(List<List<TData>> data) : base(data) {
        }

        public void DrawRowContent(GraphicsContext g, int iRow, int y) {
            var rowsData = Data;
            // Drawing rows past the data are treated as empty, so nothing is drawn in them.
            List<TData> rowData = iRow >= rowsData.Count ? new() : rowsData[iRow];
            var rowHeight = RowContentHeight;
            // The first cell starts after the leading border and the left padding; y arrives
            // already inside the top padding.
            var x = ColumnBorderWidth + CellPaddingX;
            var iColumn = 0;
            foreach (var datum in rowData) {
                var colWidth = GetColumnContentWidth(iColumn);
                var rect = new RectangleF(x, y, colWidth, rowHeight);
                DrawDatum(g, datum, rect, iRow);
                var dx = GetColumnDX(iColumn);
                x += dx;
                iColumn++;
            }
        }

        public override void Draw(GraphicsContext g, RectangleF rect) {
            PreDraw(g);
            var rowHeight = RowContentHeight;
            var borderHeight = RowBorderHeight;
            var nRows = NDrawingRows;
            var paddingY = CellPaddingY;
            DrawBorder(g);
            var rowsData = Data;
            // The first row's content starts below the top border and padding, and each later row
            // one step lower.
            var iY = borderHeight + paddingY;
            var dy = GetRowDY();
            for (var iRow = 0; iRow < nRows; iRow++) {
                DrawRowContent(g, iRow, iY);
                iY += dy;
            }

        }

        public IEnumerable<TData> FlattenData => Data.Flatten();

        /// <summary>
        /// Starts from the minimum width and widens it to each datum's measured width, truncated to
        /// int; rows too short for the column are skipped. The result is written into the cache, so
        /// that index must already exist there.
        /// </summary>
        protected override int ComputeColumnContentWidth(int columnIndex) {
            var contentWidth = MinimumColumnContentWidth;
            _ = WJOperatingSystem.TS;
            foreach (var row in Data) {
                if (row.Count > columnIndex) {
                    var datum = row[columnIndex];
                    var datumContentSize = ContentSizeForDatum(datum);
                    var datumWidth = datumContentSize.Width;
                    contentWidth = (int)Math.Max(contentWidth, datumWidth);
                }
            }
            ColumnContentWidths[columnIndex] = contentWidth;
            return contentWidth;
        }

        public override bool UpdateDatum(Point columnAndRow, TData datum, bool invalidateIfChanged) {
            // The cache is grown first so that the width computation below can write at this
            // column index.
            while (ColumnContentWidths.Count <= columnAndRow.X) {
                ColumnContentWidths.Add(-1);
            }
            var data = Data;
            var anyChange = false;
            var x = columnAndRow.X;
            var y = columnAndRow.Y;
            var minColumnContent = GetExtraColumns();
            var minRowContent = GetExtraRows();
            // Drawing counts only grow, and reserve the extra rows and columns; cell x 3, y 5 with
            // no extras needs at least 6 rows and 4 columns.
            MinDrawingRows = Math.Max(MinDrawingRows, y + 1 + minRowContent);
            MinDrawingColumns = Math.Max(MinDrawingColumns, x + 1 + minColumnContent);
            // Null or empty data never grows the grid; it only replaces an existing cell that
            // compares unequal, and the column width is not recomputed.
            if (datum is null || DatumIsEmpty(datum)) {
                if (data.Count > y) {
                    var row = data[y];
                    if (row.Count > x) {
                        var oldDatum = row[x];
                        if (!DataAreEqual(oldDatum, datum)) {
                            row[x] = datum;
                            anyChange = true;
                        }
                    }
                }
            } else {
                // Non-empty data pads missing rows with empty lists and the row with new empty
                // datums; padding alone counts as a change.
                while (data.Count <= y) {
                    data.Add(new());
                    anyChange = true;
                }
                var rowData = data[y];
                while (rowData.Count <= x) {
                    rowData.Add(NewEmptyDatum());
                    anyChange = true;
                }
                var oldDatum = rowData[x];
                if (!DataAreEqual(oldDatum, datum)) {
                    rowData[x] = datum;
                    ComputeColumnContentWidth(x);
                    anyChange = true;
                }
            }

            return anyChange;
        }
    }
}
