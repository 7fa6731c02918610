using System.Drawing;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Common.Graphics.Native
{
    /// <summary>
    /// Native list view; it can say which rows are visible and gives the list model that its rows
    /// come from (GetListViewModel), their leading and the size of the whole content.
    /// </summary>
    public interface INativeListElement : INativeElement, IGetListViewModel, IGetRowLeading, IGetArranged, IScrollableNativeElement, IGetNativeListOffset
    {
        /// <summary>
        /// Rebuilds the rows from the model; from scratch drops the rows already built.
        /// </summary>
        void NativeReload(bool forceFromScratch = false);

        /// <summary>
        /// This returns the topmost row that is (at least) partially visible.
        /// Note that this should return last row if we're at the bottom!
        /// </summary>
        int GetTopVisibleRow();

        /// <summary>
        /// The size of all rows together, of which the view shows a part.
        /// </summary>
        SizeF GetScrollContentSize();
    }
}
