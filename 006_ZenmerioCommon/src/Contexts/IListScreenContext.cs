/*
 * A list screen context gathers the selection, navigation, keyboard, copy and paste, undo,
 * scrolling, ad, title, help, background and item-caching contracts into one type, and adds only
 * access to its list view model.
 */
using Zenmerio.Common.Actions;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Common.Contexts
{
    public interface IListScreenContext : IListSelectionHandler, IScreenContext, IContext, 
        IGetCurrentScreenContext, IScreenMetadata, ITitle, IBookmark, IAd, ILeftRightButtonListener, 
        ILeftButtonListener, IRightButtonListener, IExternalKeyboard, IUndoRedo, IScrollWheel, ICopyPaste,
        ICopyText, IPasteTo, IGetCopyTextObject, IGetPasteTo, IGetNativeObject, IScreenContextParent,
        IGetHelpHtml, IGetBackgroundColor, IGetParent<IScreenContextParent>, IListItemCaching
    {
        IListViewModel GetListViewModel();
    }
}
