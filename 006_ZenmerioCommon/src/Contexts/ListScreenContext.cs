/*
 * Makes the list view model itself the screen's content element. CreateElement, GetCacheElement
 * and GetContentElement all resolve to the cached list model held by ListOwningScreenContext. On
 * resume, the list-row reload types refresh rows and keep the model, while Full detaches and drops
 * the model so it is rebuilt on next access.
 */
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Common.Contexts
{
    public abstract class ListScreenContext : ListOwningScreenContext
    {
        public ListScreenContext()
        {
        }

        public override string CopyText()
        {
            return GetListViewModel().CopyText();
        }

        protected override IElement GetCacheElement()
        {
            return _CacheListViewModel;
        }

        /// <summary>
        /// The rows are built and thrown away, so this is useful only for whatever the subclass's
        /// row building does along the way.
        /// </summary>
        public void AnyThreadPrep()
        {
            GetRowsForModel();
        }

        protected override IElement CreateElement()
        {
            return CreateListViewModel();
        }

        /// <summary>
        /// A major reload here relayouts the cached row elements instead of rebuilding the whole
        /// element.
        /// </summary>
        public override ReloadType GetMajorReloadType()
        {
            return ReloadType.ListViewRowsRelayoutCachedElements;
        }

        public override ReloadType GetDefaultReloadTypeOnResume()
        {
            return ReloadType.ListViewRowsKeepCachedElements;
        }


        /// <summary>
        /// None only resumes the element. Full detaches and discards the model, which the next
        /// GetListViewModel rebuilds. The three list-row types reload rows and then resume. Any
        /// other type, such as RepositionAndRedraw, falls back to the base handling.
        /// </summary>
        public override void UpdateModelOnResume()
        {
            var t = GetReloadTypeNextOrCurrentResume();
            if (t == ReloadType.Full)
                t = GetReloadTypeNextOrCurrentResume();
            switch (t)
            {
                case ReloadType.None:
                    ResumeElement();
                    break;
                case ReloadType.Full:
                    ClearCachedListViewModel();
                    break;
                case ReloadType.ListViewRowsKeepCachedElements:
                case ReloadType.ListViewRowsRelayoutCachedElements:
                case ReloadType.ListViewRowsClearCachedElements:
                    Reload();
                    ResumeElement();
                    break;
                default:
                    base.UpdateModelOnResume();
                    break;
            }
        }

        /// <summary>
        /// Returns the possibly wrapped cached model instead of going through the base element
        /// cache.
        /// </summary>
        public override IElement GetContentElement()
        {
            return GetListViewModel();
        }

        public void ScrollByDY(float delta, bool animate)
        {
            var model = GetListViewModel();
            // Guards against a subclass override of GetListViewModel that returns null.
            if (model == null)
                return;
            IListViewModelAdditions.ScrollByDY(model, delta, animate, true);
        }
    }
}
