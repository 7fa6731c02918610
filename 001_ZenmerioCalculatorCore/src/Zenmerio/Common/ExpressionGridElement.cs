/*
 * Lays out a grid of expression cells. The cell elements live in NestedChildren, one list per row,
 * and SyncChildren rebuilds them from a ConcreteExpressionUIStateGrid at construction and on each
 * grid PrepareUpdate. Measuring runs ComputeContentSizes, which fills RowContentHeights with the
 * tallest cell of each row and ColumnContentWidths with the widest cell of each column, then adds
 * cell padding. UnadjustedArrangeChildren reads those same lists to place the cells, so it relies
 * on a measure pass having run first. Row and column counts always come from the grid state in
 * ExpressionUIState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Gestures;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Common
{
	public partial class ExpressionGridElement : ExpressionContentElement
	{
		/// <summary>
		/// Cell elements, one inner list per grid row, in the order of the state's Entries.
		/// </summary>
		List<List<IExpressionElement>> _NestedChildren;
		/// <summary>
		/// Content height per row and width per column, in whole units. ComputeContentSizes fills
		/// them, and arranging and the combined sizes read them.
		/// </summary>
		List<int> _RowContentHeights;
		List<int> _ColumnContentWidths;
		/// <summary>
		/// Attributed string for "1", passed back into SansColor on each measure instead of being
		/// built anew.
		/// </summary>
		AttributedString _CacheOneString;
		ThicknessF CellPadding { get; set; }

		public override float GetMinAscent()
		{
			return float.NaN;
		}

		public override float GetMinDescent()
		{
			return float.NaN;
		}

		/// <summary>
		/// This is an as-cast, so it returns null when ExpressionUIState holds another state type;
		/// NRows and NColumns would then throw a NullReferenceException.
		/// </summary>
		public ConcreteExpressionUIStateGrid GetExpressionUIStateGrid()
		{
			return ExpressionUIState as ConcreteExpressionUIStateGrid;
		}

		List<List<IExpressionElement>> NestedChildren
		{
			get
			{
				if (_NestedChildren == null)
				{
					_NestedChildren = new List<List<IExpressionElement>>();
				}
				return _NestedChildren;
			}
		}

		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			return NestedChildren.Flatten();
		}

		public int NRows
		{
			get { return GetExpressionUIStateGrid().NRows; }
		}

		public int NColumns
		{
			get { return GetExpressionUIStateGrid().NColumns; }
		}

		/// <summary>
		/// On each read, the list goes to AdjustSize with the gap between NRows and its current
		/// count and a -1 filler, so its length follows the grid state. A -1 stays in a slot until
		/// ComputeContentSizes overwrites it.
		/// </summary>
		public List<int> RowContentHeights
		{
			get
			{
				if (_RowContentHeights == null)
				{
					_RowContentHeights = new List<int>();
				}
				_RowContentHeights.AdjustSize(0, NRows - _RowContentHeights.Count, () => -1);
				return _RowContentHeights;
			}
		}

		public List<int> ColumnContentWidths
		{
			get
			{
				if (_ColumnContentWidths == null)
				{
					_ColumnContentWidths = new List<int>();
				}
				_ColumnContentWidths.AdjustSize(0, NColumns - _ColumnContentWidths.Count, () => -1);
				return _ColumnContentWidths;
			}
		}

		/// <summary>
		/// SyncChildren runs last and reads _Context, so it must follow the base constructor. Cell
		/// padding is fixed here, while the outer padding comes from the caller.
		/// </summary>
		public ExpressionGridElement(IElement parent, ConcreteExpressionUIStateGrid state, ICurrentExpressionContext context, ThicknessF padding):base(parent, state, context)
		{
			CellPadding = ThicknessF.ProportionalThicknessCM(.1f, .08f);
			Padding = padding;
			SyncChildren(state);
		}

        public void ComputeContentSizes()
        {
            // A 9000 by 9000 limit acts as unlimited space, so each cell reports its natural size.
            var unlimitedSize = new SizeF(9000f, 9000f);
			var state = GetExpressionUIStateGrid();
			var elements = NestedChildren;
			var row = 0;
			var rowContentHeights = RowContentHeights;
			var columnContentWidths = ColumnContentWidths;
			rowContentHeights.AdjustSize(state.NRows, () => 0);
			columnContentWidths.AdjustSize(state.NColumns, () => 0);

			var font = state.Font;
			// Every row and column starts at the rounded-up size of "1" in the grid font, so empty
			// or tiny cells still get a digit-sized slot. For example, a "1" measuring 9.3 by 17.6
			// gives a floor of 10 wide and 18 tall.
			_CacheOneString = AttributedStrings.SansColor("1", font, _CacheOneString);
			var oneSize = TextSizingAdditions.BoundingSize(WJOperatingSystem.TS, _CacheOneString, false, float.NaN);
			var oneWidth = FloatAdditions.RoundUpToInt(oneSize.Width);
			var oneHeight = FloatAdditions.RoundUpToInt(oneSize.Height);

			rowContentHeights.SetAll(oneHeight);
			columnContentWidths.SetAll(oneWidth);

			// Each cell raises its row's height and its column's width to its measured size,
			// rounded up. With an 18 floor and cells 17.2 and 25.3 high, the row ends at 26. The
			// lists are indexed directly, so NestedChildren must not hold more rows or columns
			// than the state.
			foreach (List<IExpressionElement> rowElement in elements)
			{
				var column = 0;
				foreach (IExpressionElement gridKey in rowElement)
				{
					gridKey.Measure(unlimitedSize);
					var measured = gridKey.Measured;
					rowContentHeights[row] = Math.Max(rowContentHeights[row], (int)Math.Ceiling(measured.Height));
					var colWidth = Math.Max(columnContentWidths[column], (int)Math.Ceiling(measured.Width));
					columnContentWidths[column] = colWidth;
					column++;
				}
				row++;
			}
        }

		float GetCombinedWidth()
		{
			var sum = ColumnContentWidths.Sum(x => x);
			// LinearWidth is added once per column: widths 30 and 40 with a LinearWidth of 8 give
			// 30 + 40 + 16 = 86.
			var widthWithPadding = sum + (float)CellPadding.LinearWidth() * NColumns;
			return widthWithPadding;
		}

		float GetCombinedHeight()
		{
			var sum = RowContentHeights.Sum(x => x);
			var heightWithPadding = sum + (float)CellPadding.LinearHeight() * NRows;
			return heightWithPadding;
		}

		/// <summary>
		/// Each cell is placed at an offset that starts at the padding's Left and Top. The offset
		/// advances by the column width or row height plus the full linear padding, which matches
		/// the totals from GetCombinedWidth and GetCombinedHeight. For example, with Left 4,
		/// LinearWidth 8 and widths 30 and 40, the cells start at x 4 and 42. Every cell gets its
		/// column's full width and its row's full height, so the cells line up.
		/// </summary>
		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			var elements = NestedChildren;
			var rowContentHeights = RowContentHeights;
			var columnContentWidths = ColumnContentWidths;
			var cellPadding = CellPadding;
			var linearColPadding = (float)cellPadding.LinearWidth();
			var linearRowPadding = (float)cellPadding.LinearHeight();
			var row = 0;
			var top = (float)cellPadding.Top;
			foreach (List<IExpressionElement> rowElement in elements)
			{
				var left = (float)cellPadding.Left;
				var rowHeight = rowContentHeights[row];
				var column = 0;
				foreach (IExpressionElement gridKey in rowElement)
				{
					var colWidth = columnContentWidths[column];
					var rect = new RectangleF(left, top, colWidth, rowHeight);
					gridKey.Arrange(rect);
					left += colWidth + linearColPadding;
					column++;
				}
				top += rowHeight + linearRowPadding;
				row++;
			}
		}

		public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
		{
            // Sizes are recomputed on every measure, so the result reflects the current cells and
            // font.
            ComputeContentSizes();
			var combinedWidth = GetCombinedWidth();
			var combinedHeight = GetCombinedHeight();
			var result = new SizeF(combinedWidth, combinedHeight);
			return result;
		}


		public float GetCursorIndexForLocationImplementation(SizeF size, PointF location, ConcreteExpressionUIStateGrid state)
		{
			// Should never get called.
			throw new BreakingException();
		}


		/// <summary>
		/// A touch on the grid itself maps to no cursor position.
		/// </summary>
		public override TouchToCursorInfo GetCursorInfoForLocation(PointF touchLocation)
		{
			return TouchToCursorInfos.None();
		}

		public override RectangleF GetCursorFrame(bool adjustForMyPadding)
		{
			var allChildren = NestedChildren.Flatten();
			// The frame comes from the cell elements through GetDescendantCursorFrame.
			var result = this.GetDescendantCursorFrame(allChildren, adjustForMyPadding);
			return result;
		}

		public override bool CanUpdate(IExpressionUIState state)
		{
			return state is ConcreteExpressionUIStateGrid;
		}

		/// <summary>
		/// The row list is resized to NRows. Each row is then cleared and gets a fresh element for
		/// every cell state, so old cell elements are replaced, not updated. A counter over Entries
		/// indexes the rows, so Entries must not hold more rows than NRows.
		/// </summary>
		void SyncChildren(ConcreteExpressionUIStateGrid grid)
		{
			var context = _Context;
			var children = NestedChildren;
			var nRows = grid.NRows;
			Func<List<IExpressionElement>> createNew = () => new List<IExpressionElement>();
			children.AdjustSize(nRows, createNew);
			var row = 0;
			foreach (var rowState in grid.Entries)
			{
				var rowChildren = children[row];
				rowChildren.Clear();
				foreach (var cellState in rowState)
				{
					var newChild = ExpressionElementFactories.DefaultExpressionContentElement(this, cellState, context);
					rowChildren.Add(newChild);
				}
				row++;
			}
		}

		public override void PrepareUpdate(IExpressionUIState state, InvalidationTime invalidate)
		{
			// A state that is not a grid leaves the stored state and cells untouched. A grid state
			// replaces the stored state and rebuilds every cell.
			var concreteState = state as ConcreteExpressionUIStateGrid;
			if (concreteState != null)
			{
				ExpressionUIState = concreteState;
				SyncChildren(concreteState);
			}
		}
	}
}
