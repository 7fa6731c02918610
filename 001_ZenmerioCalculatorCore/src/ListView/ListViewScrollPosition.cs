/*
 * Describes a list view scroll target as a row index, a screen proportion and a position within
 * the row, and converts it to a pixel offset. A negative row index counts back from the end of the
 * model's rows. A NaN proportion marks a position that is not ready to scroll. The offset adds the
 * whole heights of earlier rows plus the scaled part of the target row.
 */
using System;
using System.Linq;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Graphics.Native;
using static Zenmerio.Common.Debugging.CommonDebug;
using System.Diagnostics.CodeAnalysis;

namespace Zenmerio.Calculator.Core.ListView
{
    public class ListViewScrollPosition:
        IListViewScrollPosition
    {
        public ListViewScrollPosition
        (
            int rowIndex, 
            float screenProportion, 
            float positionWithinRow
        )
        {
            RowIndex = rowIndex;
            ScreenProportion = screenProportion;
            PositionWithinRow = positionWithinRow;
        }

        public static ListViewScrollPosition Bottom
        {
            get
            {
                // Row -1 resolves to the last row through GetRowIndexForModel.
                return new ListViewScrollPosition(-1, 0.0f, 0.0f);
            }
        }

        public static ListViewScrollPosition Top
        {
            get
            {
                return new ListViewScrollPosition(0, 1f, 1f);
            }
        }

        public static ListViewScrollPosition None
        {
            get
            {
                // The NaN proportion makes ReadyToScroll return false, so a scroll model holding
                // this position is never ready.
                return new ListViewScrollPosition(0, float.NaN, 0f);
            }
        }

        public bool ReadyToScroll()
        {
            var screenProportion = ScreenProportion;
            var valid = !float.IsNaN(screenProportion);
            return valid;
        }

        public int GetYOffsetForListView(INativeListElement listView)
        {
            var listViewSectionModel = listView.GetListViewSectionModel();
            var count = listViewSectionModel.Count;
            var totalHeight = (int) listViewSectionModel.Arranged.Height;
            var rowIndex = GetRowIndexForModel(listViewSectionModel);
            int yOffset = 0;
            var positionWithinElement = PositionWithinRow;
            // The loop stops at the last existing row, so an index past the end sums every row.
            // Rows 50 high with row index 2 and position 0.5 give 50 + 50 + 25 = 125, with each
            // height truncated to an integer first.
            for (var i = 0; i <= System.Math.Min(count - 1, rowIndex); i++)
            {
                var element = listViewSectionModel.GetElement(i);
                var visibleRowHeight = (int)element.Arranged.Height;
                if (i == rowIndex)
                {
                    yOffset += (visibleRowHeight * positionWithinElement).RoundToInt();
                }
                else
                {
                    yOffset += visibleRowHeight;
                }
            }
            // A negative result, such as one from a negative position within the row, is clamped
            // to zero; an empty model gives 0 because the loop never runs.
            if (yOffset < 0)
            {
                yOffset = 0;
            }
            return yOffset;
        }

        internal float ScreenProportion { get; set; }
        public float GetScreenProportion()
        {
            var answer = ScreenProportion;
            return answer;
        }
        internal int RowIndex { get; set; }
        public int GetRowIndexForModel(ListViewSectionModel model)
        {
            var rowIndex = RowIndex;
            if (rowIndex < 0)
            {
                // With 10 rows, -1 becomes 9; an index still negative after adding the count is
                // returned as it is.
                rowIndex += model.Count;
            }
            return rowIndex;
        }

        public float GetPositionWithinRow()
        {
            var answer = PositionWithinRow;
            return answer;
        }

        internal float PositionWithinRow { get; set; }
    }
}
