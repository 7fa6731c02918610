using System.Collections;
using System.Collections.Generic;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Maths;
using Zenmerio.Common.SystemKeyboard;

namespace Zenmerio.Common.Graphics.ListView
{
    /// <summary>
    /// A list section is itself a list of its items, so inserting or removing items changes the
    /// rows the section lays out and selects.
    /// </summary>
    public interface IListViewSectionModel : IElement, IList<IListItem>, ISelectItem, IPostArrangeAction, IScrollableElement, ILayout,
        ITouchHandler, IGetNativeListOffset, ISetDisplayMode, IGetNativeScrollOffset, IHideSystemKeyboard, ITreeDescription,
        ITreeOwnerDescription, IInvalidate, IGetAccessibility, ICopyPaste, IGetParent<IElement>, IArrange, IGetArranged,
        ICollection<IListItem>, IEnumerable<IListItem>, IEnumerable
    {
        IElement GetElement(int index, bool forceLayout);

        ListViewSeparatorModel SeparatorModel { get; set; }

        /// <summary>
        /// Sets the selected index without raising the selection side effects that ISelectItem
        /// selection would.
        /// </summary>
        void SetIndexOfSelectedItemWithoutSideEffects(int index);
        void SetMaxCellHeight(LinearMeasure value);
        LinearMeasure MinimumRowHeight { get; set; }
    }
}
