/*
 * Gathers list-model, layout, touch, native scroll and offset, keyboard-hiding, tree-description,
 * invalidation, accessibility, copy-paste, parent and arrangement contracts into one interface,
 * and adds a mutable collection of list items. It declares no members of its own.
 */
using System.Collections;
using System.Collections.Generic;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Maths;
using Zenmerio.Common.SystemKeyboard;

namespace Zenmerio.Common.Graphics.ListView
{
    public interface IListViewSectionModel : IListViewModel, ILayout,
        ITouchHandler, IGetNativeListOffset, ISetDisplayMode, IGetNativeScrollOffset, IHideSystemKeyboard, ITreeDescription,
        ITreeOwnerDescription, IInvalidate, IGetAccessibility, ICopyPaste, IGetParent<IElement>, IArrange, IGetArranged,
        ICollection<IListItem>, IEnumerable<IListItem>, IEnumerable
    {
    }
}
