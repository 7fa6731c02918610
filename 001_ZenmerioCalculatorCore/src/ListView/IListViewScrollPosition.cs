/*
 * A scroll position for list views, given as an integer Y offset for a native list, a row index
 * for a section model, and float proportions.
 */
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Graphics.Native;

namespace Zenmerio.Calculator.Core.ListView
{
    public interface IListViewScrollPosition : IGenericScrollPosition
    {
        int GetYOffsetForListView(INativeListElement listView);

        float GetScreenProportion();

        int GetRowIndexForModel(ListViewSectionModel model);

        float GetPositionWithinRow();
    }
}
