/*
 * Lays out and draws a grid whose data is held column by column: each inner list is one column,
 * and a datum's index within that list is its row. The grid's size comes from the data. The column
 * count is the outer list's length, and the row count is the length of the longest column. Draw
 * runs the subclass's PreDraw, draws the border, then draws each column's cells from top to bottom
 * while stepping x to the right. UpdateDatum edits a single cell. It grows Data and the parallel
 * ColumnContentWidths cache as needed, and it recomputes that column's width only when the cell's
 * value changes.
 */
using System; 
using System.Linq;
using System.Collections.Generic;
using Zenmerio.Common;
using System.Drawing;

namespace Zenmerio.Common.Graphics.Grid
{
	public abstract class ColumnMajorGridDrawer<TData> : GridDrawer<TData>
	{
		public ColumnMajorGridDrawer(List<List<TData>> data) : base(data)
		{}

		public override int NRows
		{
			get
			{
				// Columns may differ in length; for example, columns of 3, 5 and 2 cells give 5
				// rows.
				var result = 0;
				foreach(var column in this.Data)
				{
					result = Math.Max(result, column.Count);
				}
				return result;
			}
		}
		public override int NColumns
		{
			get
			{
				return Data.Count;
			}
		}


		protected override int ComputeColumnContentWidth(int columnIndex)
		{
			// The result is the widest datum in the column, floored at MinimumColumnContentWidth;
			// the cast truncates, so a width of 42.7 counts as 42.
			int result = MinimumColumnContentWidth;
			var ts = WJOperatingSystem.TS;
			foreach(var datum in Data[columnIndex])
			{
				var size = ContentSizeForDatum(datum);
				var width = size.Width;
				result = (int)Math.Max(result, width);
			}
			// The width is cached as well as returned, so ColumnContentWidths must already have an
			// entry at columnIndex.
			ColumnContentWidths[columnIndex] = result;

			return result;
		}

		public void DrawColumnContent(GraphicsContext g, int iColumn, int x)
		{
			var data = Data;
			// The number of columns drawn can exceed the number of data columns, so a missing
			// column draws nothing instead of failing.
			List<TData> column = iColumn >= data.Count ? new List<TData>() : data[iColumn];
			int contentWidth = GetColumnContentWidth(iColumn);
			int contentHeight = RowContentHeight;
			// Each cell's content starts below the row border and padding, then moves down by one
			// row step per datum.
			var topOfContent = RowBorderHeight + CellPaddingY;
			int rowDY = GetRowDY();

			int rowIndex = 0;
			foreach(var datum in column)
			{ 
				var rect = new RectangleF(x, topOfContent, contentWidth, contentHeight);
				DrawDatum(g, datum, rect, rowIndex);
				topOfContent += rowDY;
				rowIndex++;
			}
		}

		public override void Draw(GraphicsContext g, RectangleF rect)
		{
			PreDraw(g);

			int rowContentHeight = RowContentHeight;
			int rowBorderHeight = RowBorderHeight;
			int columnBorderWidth = ColumnBorderWidth;
			int nColumns = NDrawingColumns;
			int cellPaddingX = CellPaddingX;
			
			DrawBorder(g);

			// The first content x skips the left border and the cell padding; each column then
			// advances x by its full step, GetColumnDX.
			int x = columnBorderWidth+cellPaddingX;
			for(int iColumn = 0; iColumn < nColumns; iColumn++)
			{
				DrawColumnContent(g, iColumn, x);
				int columnWidth = GetColumnDX(iColumn);
				x += columnWidth;
			}
		}

		public override bool UpdateDatum(System.Drawing.Point columnAndRow, TData datum, bool invalidateIfChanged)
		{
			List<List<TData>> data = Data;

			bool changed = false;

			int tmpColumn = columnAndRow.X;
			int tmpRow = columnAndRow.Y;

			int extraColumns = GetExtraColumns();
			int extraRows = GetExtraRows();

			// These minimums only ever grow. Writing to column 2, row 4 with 1 extra column and 5
			// extra rows raises them to at least 4 columns and 10 rows.
			MinDrawingRows = Math.Max(MinDrawingRows, tmpRow+1+extraRows);
			MinDrawingColumns = Math.Max(MinDrawingColumns, tmpColumn+1+extraColumns);

			bool datumIsNull = datum == null || DatumIsEmpty(datum);

			// An empty or null value only overwrites a cell that already exists and never grows
			// the lists. The cached column width is left as it is.
			if(datumIsNull)
			{
				if(data.Count > tmpColumn)
				{
					List<TData> column = data[tmpColumn];
					if(column.Count > tmpRow && !DataAreEqual(column[tmpRow], datum))
					{
						column[tmpRow] = datum;
						changed = true;
					}
				}
				return changed;
			}
			// ColumnContentWidths is padded with -1 in step with Data, so both lists keep the same
			// length.
			while(data.Count <= tmpColumn)
			{
				data.Add(new List<TData>());
				ColumnContentWidths.Add(-1);
				changed = true;
			}
			List<TData> column2 = data[tmpColumn];
			while(column2.Count <= tmpRow)
			{
				column2.Add(NewEmptyDatum());
				changed = true;
			}
			// The column width is recomputed only when the stored value actually changes.
			if(!DataAreEqual(column2[tmpRow], datum))
			{
				column2[tmpRow] = datum;
				ComputeColumnContentWidth(tmpColumn);
				changed = true;
			}
			return changed;
		}
	}
}
