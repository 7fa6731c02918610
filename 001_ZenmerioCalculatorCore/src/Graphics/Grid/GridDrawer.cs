/*
 * Lays out and draws a table of cells held as a list of lists; the row-major and column-major
 * subclasses decide whether the inner lists are rows or columns. A row's pitch is RowContentHeight
 * plus twice CellPaddingY plus one RowBorderHeight. A column's pitch is its content width plus
 * twice CellPaddingX plus one ColumnBorderWidth, and one more border closes the far edge. Column
 * content widths are cached in ColumnContentWidths, where -1 marks a width not yet measured:
 * setting Data resizes that list, ClearAllCaches resets it, and UpdateDatum remeasures the edited
 * column. Draw runs PreDraw, then the border, then the cells, whose measuring and drawing the
 * concrete type supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common.Maths;
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Grid;

namespace Zenmerio.Calculator.Core.Graphics.Grid
{
    /// <summary>
    /// The drawn size is the larger of the data size and MinDrawingRows/MinDrawingColumns, so empty
    /// cells can show past the data.
    /// </summary>
    public abstract class GridDrawer<TData> : IGridDrawer
    {
        public GridDrawer(
            List<List<TData>> data
        )
        {
            // Must exist before Data is assigned, because the Data setter resizes this list.
            ColumnContentWidths = new List<int>();
            this.Data = data;
        }

        public int MinDrawingRows
        {
            get;
            set;
        }

        public int MinDrawingColumns
        {
            get;
            set;
        }

        private List<List<TData>> _Data
        {
            get;
            set;
        }
        public List<List<TData>> Data
        {
            get
            {
                return _Data;
            }
            set
            {
                // _Data is set first because the subclasses compute NColumns from Data. The cache
                // is then padded with -1 or trimmed from the end to one entry per column. For
                // example, going from 2 to 4 columns appends two -1 entries, and existing entries
                // are left as they are.
                _Data = value;
                var ncols = this.NColumns;
                var elements = ColumnContentWidths;
                while (ncols > elements.Count)
                {
                    elements.Add(-1);
                }
                while (ncols < elements.Count)
                {
                    elements.RemoveAt(elements.Count - 1);
                }
            }
        }

        public abstract TData NewEmptyDatum();

        public abstract SizeF ContentSizeForDatum(TData datum);

        public abstract void DrawDatum(GraphicsContext g, TData datum, RectangleF rect, int rowIndex);

        public abstract bool DatumIsEmpty(TData datum);

        public abstract bool DataAreEqual(TData datum1, TData datum2);

        /// <summary>
        /// Implementations return true when the stored data changed.
        /// </summary>
        public abstract bool UpdateDatum(
            Point columnAndRow,
            TData datum,
            bool invalidateIfChanged
        );

        public abstract void Draw(GraphicsContext g, RectangleF rect);

        public int MinimumColumnContentWidth
        {
            get;
            set;
        }

        public int ColumnBorderWidth
        {
            get;
            set;
        }

        public int RowBorderHeight
        {
            get;
            set;
        }

        public virtual int GetExtraRows()
        {
            return 0;
        }

        public virtual int GetExtraColumns()
        {
            return 0;
        }

        public int RowContentHeight
        {
            get;
            set;
        }

        public List<int> ColumnContentWidths
        {
            get;
            set;
        }

        /// <summary>
        /// Ignores the available size and returns the full content size.
        /// </summary>
        public virtual SizeL DoUnadjustedMeasure(SizeF internalAvailable)
        {
            var width = GetContentWidth();
            var height = GetContentHeight();
            var result = new SizeL(width, height);
            return result;
        }

        /// <summary>
        /// Marks each column width as unmeasured, so the next GetColumnContentWidth measures it
        /// again. The list keeps its length.
        /// </summary>
        public virtual void ClearAllCaches()
        {
            var lengths = ColumnContentWidths;
            for (int i = 0, n = lengths.Count; i < n; i++)
            {
                lengths[i] = -1;
            }
        }

        /// <summary>
        /// Adds up the pitch of every earlier column after the leading border. For example, with
        /// border 1, padding 2 and content widths 10 and 20, column 1 starts at 1 + 15 = 16 and is
        /// 25 - 1 = 24 wide, padding included.
        /// </summary>
        public virtual Interval XIntervalForColumn(int iColumn)
        {
            int borderWidth = ColumnBorderWidth;
            int x = borderWidth;
            for (int c = 0; c < iColumn; c++)
            {
                x += GetColumnDX(c);
            }
            int dx = GetColumnDX(iColumn) - borderWidth;
            var result = new Interval(x, dx);
            return result;
        }

        /// <summary>
        /// All rows share one pitch, so the start is a multiplication. For example, content 18,
        /// padding 3 and border 1 give a pitch of 25, so row 2 starts at 1 + 50 = 51 and is 24
        /// tall.
        /// </summary>
        public virtual Interval YIntervalForRow(int iRow)
        {
            int borderHeight = RowBorderHeight;
            int dy = GetRowDY();
            int y = borderHeight + iRow * dy;
            int dyContent = dy - borderHeight;
            var result = new Interval(y, dyContent);
            return result;
        }

        public int GetRowDY()
        {
            int contentHeight = RowContentHeight;
            int borderHeight = RowBorderHeight; 
            int paddingHeight = CellPaddingY;
            int rowDY = contentHeight + borderHeight + 2 * paddingHeight;
            return rowDY;
        }

        /// <summary>
        /// A column beyond the cache list uses MinimumColumnContentWidth. A cached -1 calls
        /// ComputeColumnContentWidth, which stores the measured width back.
        /// </summary>
        public int GetColumnContentWidth(int columnIndex)
        {
            var columnContentWidths = ColumnContentWidths;
            int columnContentWidth;
            if (columnIndex < columnContentWidths.Count)
            {
                columnContentWidth = columnContentWidths[columnIndex];
            }
            else
            {
                columnContentWidth = MinimumColumnContentWidth; 
            }
            if (columnContentWidth == -1)
            {
                columnContentWidth = ComputeColumnContentWidth(columnIndex);
            }
            return columnContentWidth;
        }

        protected abstract int ComputeColumnContentWidth(int columnIndex);

        /// <summary>
        /// Returns the padded cell area between the borders, measured from the grid's top-left
        /// corner.
        /// </summary>
        public RectangleF FrameForCell(Point columnAndRow)
        {
            var xInterval = XIntervalForColumn(columnAndRow.X);
            var yInterval = YIntervalForRow(columnAndRow.Y);
            var result = new RectangleF(xInterval.Start, yInterval.Start, xInterval.Width, yInterval.Width);
            return result;
        }

        public int CellPaddingX
        {
            get;
            set;
        }

        public int CellPaddingY
        {
            get;
            set;
        }

        /// <summary>
        /// For example, content 10, padding 2 and border 1 give a pitch of 15.
        /// </summary>
        public int GetColumnDX(int iColumn)
        {
            int contentWidth = GetColumnContentWidth(iColumn);
            int borderWidth = ColumnBorderWidth;
            int paddingWidth = CellPaddingX;
            int dx = contentWidth + 2 * paddingWidth + borderWidth;
            return dx;
        }

        /// <summary>
        /// Walks the data columns left to right, moving on while the x is past the right edge of
        /// the current column, and stops at the last column. An empty grid gives 0. For example,
        /// with border 1 and pitches 15 and 25, x = 20 passes the edge at 15 and gives column 1.
        /// </summary>
        public int ColumnForScreenX(float screenX)
        {
            int result = 0; 
            var rect = this;
            int nc = NColumns;
            if (nc > 0)
            {
                int dx = rect.GetColumnDX(0);
                int centerX = rect.ColumnBorderWidth / 2 + dx;
                while (result < nc - 1 &&
                    screenX > centerX)
                {
                    result++;
                    int delta = rect.GetColumnDX(result);
                    centerX += delta;
                }
            }
            return result;
        }

        /// <summary>
        /// At least MinDrawingRows, so the spare rows set by UpdateDatum are drawn even when they
        /// hold no data.
        /// </summary>
        public int NDrawingRows
        {
            get
            {
                int nRows = MinDrawingRows;
                int nr = NRows;
                nRows = Math.Max(nRows, nr);
                return nRows;
            }
        }

        public int NDrawingColumns
        {
            get
            {
                var nc = NColumns;
                int nCols = MinDrawingColumns;
                nCols = Math.Max(nc, nCols);
                return nCols;
            }
        }

        /// <summary>
        /// Subtracts half a border, divides by the row pitch, truncates, and then clamps to the
        /// data rows. For example, with pitch 25 and border 2, y = 60 gives (60 - 1) / 25 = 2.36,
        /// which is row 2. With no rows the result is -1.
        /// </summary>
        public int RowForScreenY(float screenY)
        {
            int dy = GetRowDY();
            int borderHeight = RowBorderHeight;
            // borderHeight / 2 is integer division, so a 1-pixel border gives no shift.
            float result = (screenY - borderHeight / 2) / dy;
            int resultInt = (int)result;
            if (resultInt < 0)
            {
                resultInt = 0;
            }
            int numRows = NRows;
            if (
                resultInt >= numRows
            )
            {
                resultInt = numRows - 1;
            }
            return resultInt;
        }

        public abstract int NRows
        {
            get;
        }

        public abstract int NColumns
        {
            get;
        }

        /// <summary>
        /// Counts one more border than rows, to close the bottom edge. For example, 4 rows with
        /// content 18, padding 3 and border 1 give 24 + 5 + 72 = 101, which is four pitches of 25
        /// plus 1.
        /// </summary>
        public int GetContentHeight()
        {
            int paddingWidth = CellPaddingX;
            int celHeight = RowContentHeight;
            int paddingHeight = CellPaddingY;
            int borderHeight = RowBorderHeight;
            int nRows = NDrawingRows;
            int result = nRows * 2 * paddingHeight + borderHeight * (nRows + 1) + nRows * celHeight;
            return result;
        }

        /// <summary>
        /// Uses each column's own width, so this may measure any column that has not been measured
        /// yet.
        /// </summary>
        public int GetContentWidth()
        {
            int paddingWidth = CellPaddingX;
            int paddingHeight = CellPaddingY;
            int borderWidth = ColumnBorderWidth;
            int nCol = NDrawingColumns;
            int result = nCol * 2 * paddingWidth + borderWidth * (nCol + 1);
            for (int i = 0; i < nCol; i++)
            {
                int cwidth = GetColumnContentWidth(i);
                result += cwidth;
            }
            return result;
        }

        public Color BorderColor
        {
            get;
            set;
        }

        /// <summary>
        /// Lines are drawn only when ColumnBorderWidth is positive, and that width is also used for
        /// the horizontal lines. There are nCol + 1 vertical lines at the column pitches and nRow +
        /// 1 horizontal lines at the row pitch, all starting at 0.
        /// </summary>
        public virtual void DrawBorder(GraphicsContext g)
        {
            int borderWidth = ColumnBorderWidth;
            if (borderWidth > 0)
            {
                var grid = this;
                int nCol = grid.NDrawingColumns;
                int nRow = grid.NDrawingRows;
                int width = grid.GetContentWidth();
                int height = grid.GetContentHeight();
                int dy = grid.GetRowDY();
                Color borderColor = BorderColor;
                g.SetStrokeWidth(borderWidth);
                int x = 0;
                for (int i = 0; i <= nCol; i++)
                {
                    g.DrawLine(x, 0, x, height, borderColor);
                    // The last vertical line is the right edge, so no pitch is added after it.
                    if (i < nCol)
                    {
                        int cDx = grid.GetColumnDX(i);
                        x += cDx;
                    }
                }
                int y = 0;
                for (int i = 0; i <= nRow; i++)
                {
                    g.DrawLine(0, y, width, y, borderColor);
                    y += dy;
                }
            }
        }

        /// <summary>
        /// Hook for subclasses. The base class ignores the font.
        /// </summary>
        public virtual void SetAllFont(
            PCLFont font
        )
        {
            //Do nothing.
        }

        /// <summary>
        /// Draw calls this first, so subclasses can paint behind the borders and cells.
        /// </summary>
        public virtual void PreDraw(GraphicsContext g)
        {
            //Do nothing.
        }
    }

    /// <summary>
    /// Treats each inner list as a row, so rows may differ in length and NColumns is the longest
    /// row.
    /// </summary>
    public abstract class RowMajorGridDrawer<TData> : GridDrawer<TData>
    {
        public RowMajorGridDrawer(
            List<List<TData>> data
        ) : base(data)
        {
        }

        public override int NRows
        {
            get
            {
                var data = this.Data;
                var result = data.Count;
                return result;
            }
        }

        public override int NColumns
        {
            get
            {
                int result = 0;
                var data = Data;
                foreach (var col in data)
                {
                    result = Math.Max(result, col.Count);
                }
                return result;
            }
        }

        /// <summary>
        /// Rows past the data draw nothing. The row index is passed as DrawDatum's rowIndex, so
        /// row 0 is the header.
        /// </summary>
        public void DrawRowContent(GraphicsContext g, int iRow, int y)
        {
            var grid = this;
            var data = grid.Data;
            var row = iRow >= data.Count ? new List<TData>() : data[iRow];
            int dy = grid.RowContentHeight;
            int dx = ColumnBorderWidth;
            // x starts after the left border and padding. The caller passes a y that is already
            // offset the same way.
            int x = dx + grid.CellPaddingX;
            int index = 0;
            foreach (var elem in row)
            {
                int columnContentWidth = grid.GetColumnContentWidth(index);
                RectangleF frame = new RectangleF(x, y, columnContentWidth, dy); 
                grid.DrawDatum(g, elem, frame, iRow);
                int colDX = grid.GetColumnDX(index);
                x += colDX;
                index++;
            }
        }

        /// <summary>
        /// Loops over NDrawingRows, so empty rows past the data move y down but draw no cells. The
        /// rect argument is not used.
        /// </summary>
        public override void Draw(GraphicsContext g, RectangleF rect)
        {
            PreDraw(g);
            var grid = this;
            int rowContentHeight = grid.RowContentHeight;
            int borderHeight = grid.RowBorderHeight;
            int borderWidth = grid.ColumnBorderWidth;
            int numRows = grid.NDrawingRows;
            int paddingHeight = grid.CellPaddingY;
            grid.DrawBorder(g);
            var data = grid.Data;
            // The first row's content starts below the top border and its padding, and each later
            // row is one pitch lower.
            int y = borderHeight + paddingHeight;
            int dy = grid.GetRowDY();
            for (int iRow = 0; iRow < numRows; iRow++)
            {
                grid.DrawRowContent(g, iRow, y);
                y += dy;
            }
        }

        /// <summary>
        /// Gives all cells as one sequence, using the Flatten extension on Data.
        /// </summary>
        public IEnumerable<TData> FlattenData
        {
            get
            {
                var data = Data;
                var result = data.Flatten();
                return result;
            }
        }

        /// <summary>
        /// Takes the widest cell among the rows long enough to have this column, but no less than
        /// MinimumColumnContentWidth. The result is truncated to whole pixels and cached. For
        /// example, widths 12.7 and 30.4 with a minimum of 20 give 30.
        /// </summary>
        protected override int ComputeColumnContentWidth(int columnIndex)
        {
            var result = MinimumColumnContentWidth;
            var ts = WJOperatingSystem.TS;
            var data = Data;
            foreach (List<TData> row in data)
            {
                if (row.Count > columnIndex)
                {
                    TData cell = row[columnIndex];
                    var size = this.ContentSizeForDatum(cell);
                    float currentContentWidth = size.Width;
                    result = (int)Math.Max(result, currentContentWidth);
                }
            }
            var lengths = ColumnContentWidths;
            // Writes into an existing slot, which the Data setter or UpdateDatum must have
            // created.
            lengths[columnIndex] = result;
            return result;
        }

        public override bool UpdateDatum(
            Point columnAndRow, 
            TData datum, 
            bool invalidateIfChanged
        )
        {
            var grid = this;
            var columnContentWidths = ColumnContentWidths;
            // Grows the width cache first, so ComputeColumnContentWidth can store into index X.
            while (columnContentWidths.Count <= columnAndRow.X)
            {
                columnContentWidths.Add(-1);
            }
            var data = grid.Data;
            bool result = false;
            int c = columnAndRow.X;
            int r = columnAndRow.Y;
            int additionalColumnCount = grid.GetExtraColumns();
            int additionalRowCount = grid.GetExtraRows();
            // Each edit raises the minimum drawn size to cover the edited cell plus the spare rows
            // and columns; it never shrinks.
            MinDrawingRows = Math.Max(MinDrawingRows, r + 1 + additionalRowCount);
            MinDrawingColumns = Math.Max(MinDrawingColumns, c + 1 + additionalColumnCount);
            bool isNil = datum == null || grid.DatumIsEmpty(datum);
            // A null or empty value never grows the data. It only overwrites a cell that already
            // exists and differs, and no width is measured again.
            if (isNil)
            {
                if (data.Count > r)
                {
                    var row = data[r];
                    if (row.Count > c)
                    {
                        if (!grid.DataAreEqual(row[c], datum))
                        {
                            row[c] = datum;
                            result = true;
                        }
                    }
                }
            }
            else
            {
                // A real value adds missing rows and pads the target row with empty cells up to
                // the column. It then stores the value and measures only that column again. For
                // example, writing at column 2 of an empty grid adds one row and three cells.
                while (data.Count <= r)
                {
                    data.Add(new List<TData>());
                    result = true;
                }
                var row = data[r];
                while (row.Count <= c)
                {
                    row.Add(NewEmptyDatum());
                    result = true;
                }
                if (!grid.DataAreEqual(row[c], datum))
                {
                    row[c] = datum;
                    grid.ComputeColumnContentWidth(c);
                    result = true;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Treats each inner list as a column, so NRows is the tallest column and columns may differ in
    /// length.
    /// </summary>
    public abstract class ColumnMajorGridDrawer<TData> : GridDrawer<TData>
    {
        public ColumnMajorGridDrawer(
            List<List<TData>> data
        ) : base(data)
        {
        }

        public override int NRows
        {
            get
            {
                int result = 0;
                var data = Data;
                foreach (var col in data)
                {
                    result = Math.Max(result, col.Count);
                }
                return result;
            }
        }

        public override int NColumns
        {
            get
            {
                var data = Data;
                var result = data.Count;
                return result;
            }
        }

        protected override int ComputeColumnContentWidth(int columnIndex)
        {
            int result = MinimumColumnContentWidth;
            TextSizing ts = WJOperatingSystem.TS;
            var data = Data;
            // The column must already exist in Data.
            var col = data[columnIndex];
            foreach (var cell in col)
            {
                var size = this.ContentSizeForDatum(cell);
                float currentContentWidth = size.Width;
                result = (int)Math.Max(result, currentContentWidth);
            }
            var lengths = ColumnContentWidths;
            lengths[columnIndex] = result;
            return result;
        }

        /// <summary>
        /// The cell's position in the column is passed as the row index, so cell 0 is drawn as the
        /// header. Columns past the data draw nothing.
        /// </summary>
        public void DrawColumnContent(GraphicsContext g, int iColumn, int x)
        {
            var grid = this;
            var data = grid.Data;
            var column = iColumn >= data.Count ? new List<TData>() : data[iColumn];
            int dx = GetColumnContentWidth(iColumn);
            int distanceBetweenColumns = dx;
            int dy = RowContentHeight;
            int borderHeight = RowBorderHeight;
            int y = borderHeight + CellPaddingY;
            int rowDy = GetRowDY();
            int index = 0;
            foreach (var elem in column)
            {
                RectangleF frame = new RectangleF(x, y, distanceBetweenColumns, dy);
                grid.DrawDatum(g, elem, frame, index);
                y += rowDy;
                index++;
            }
        }

        /// <summary>
        /// Walks NDrawingColumns left to right, moving x by each column's pitch. The rect argument
        /// is not used.
        /// </summary>
        public override void Draw(GraphicsContext g, RectangleF rect)
        {
            PreDraw(g);
            var grid = this;
            int rowContentHeight = grid.RowContentHeight;
            int borderHeight = grid.RowBorderHeight;
            int borderWidth = grid.ColumnBorderWidth;
            int nCol = grid.NDrawingColumns;
            int paddingWidth = grid.CellPaddingX;
            grid.DrawBorder(g);
            int x = borderWidth + paddingWidth;
            for (int c = 0; c < nCol; c++)
            {
                grid.DrawColumnContent(g, c, x);
                // A column past the width cache takes MinimumColumnContentWidth as its content
                // width.
                int dx = grid.GetColumnDX(c);
                x += dx;
            }
        }

        /// <summary>
        /// Follows the same rules as the row-major version, with rows and columns swapped. The
        /// width cache grows with each new column instead of before the edit.
        /// </summary>
        public override bool UpdateDatum(
            Point columnAndRow, 
            TData datum, 
            bool invalidateIfChanged
        )
        {
            var grid = this;
            var data = grid.Data;
            bool result = false;
            int c = columnAndRow.X;
            int r = columnAndRow.Y;
            int additionalColumnCount = grid.GetExtraColumns();
            int additionalRowCount = grid.GetExtraRows();
            MinDrawingRows = Math.Max(MinDrawingRows, r + 1 + additionalRowCount);
            MinDrawingColumns = Math.Max(MinDrawingColumns, c + 1 + additionalColumnCount);
            bool isNil = datum == null || grid.DatumIsEmpty(datum);
            if (isNil)
            {
                if (data.Count > c)
                {
                    var column = data[c];
                    if (column.Count > r)
                    {
                        if (!grid.DataAreEqual(column[r], datum))
                        {
                            column[r] = datum;
                            result = true;
                        }
                    }
                }
            }
            else
            {                
                while (data.Count <= c)
                {
                    data.Add(new List<TData>());
                    // Keeps one cache slot per column, so the ComputeColumnContentWidth call below
                    // can store into index c.
                    ColumnContentWidths.Add(-1);
                    result = true;
                }
                var column = data[c];
                while (column.Count <= r)
                {
                    column.Add(NewEmptyDatum());
                    result = true;
                }
                if (!grid.DataAreEqual(column[r], datum))
                {
                    column[r] = datum;
                    grid.ComputeColumnContentWidth(c);
                    result = true;
                }
            }
            return result;
        }
    }
}
