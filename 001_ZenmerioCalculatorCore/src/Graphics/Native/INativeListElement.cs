using System.Drawing;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Graphics.Native
{
    /// <summary>
    /// Native list view; it can say which rows are visible and gives the section model that its
    /// rows come from.
    /// </summary>
    public interface INativeListElement : INativeElement, IInvalidateSelection, IGetNativeScrollOffset
    {
        /// <summary>
        /// This returns the topmost row that is (at least) partially visible.
        /// Note that this should return last row if we're at the bottom!
        /// </summary>
        int GetTopVisibleRow();

        /// <summary>
        /// Returns the model for the ListView.
        /// </summary>
        ListViewSectionModel GetListViewSectionModel();
    }
}
