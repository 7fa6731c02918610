/*
 * Keeps a keyed cache of list items and a cached list view model built from the rows a subclass
 * supplies. GetListViewModel builds the model lazily through CreateListViewModel, passes it once
 * through PossiblyWrapListViewModel, and stores the result. Reload refills the cached model from
 * fresh rows through ReloadCacheModelRows and tells each item about the reload. It then lays out
 * the live list again when it has a valid arranged rectangle, and finishes with the base Reload.
 * Row selection and accessory taps run the item's own actions inside this context, and ClearCache
 * drops both caches at once.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Common.Contexts
{

    public abstract class ListOwningScreenContext : ScreenContext, IListScreenContext, IListItemCaching, IClearCache
    {
        private bool _CacheListItems_setonce = false;
        /// <summary>
        /// Backing store for _CacheListItems; read it only through that property so it is never
        /// null.
        /// </summary>
        private Dictionary<string, IListItem> ___CacheListItems;
        private Dictionary<string, IListItem> _CacheListItems
        {
            get
            {
                // A new dictionary is made on first access and again whenever the backing field is
                // null, so callers always get a usable dictionary.
                if (!_CacheListItems_setonce || ___CacheListItems == null)
                {
                    _CacheListItems_setonce = true;
                    ___CacheListItems = new Dictionary<string, IListItem>();
                }
                return ___CacheListItems;
            }
        }

        /// <summary>
        /// Calls getter only when the key is missing or maps to null, and stores the result under
        /// that key. If getter returns null, that null is stored and the next call for the key runs
        /// getter again.
        /// </summary>
        public IListItem GetOrCreateListItem(string key, Func<IListItem> getter)
        {
            var cacheListItems = _CacheListItems;
            var retval = cacheListItems.GetValueOrDefault(key);
            if (retval == null)
            {
                retval = getter();
                cacheListItems[key] = retval;
            }
            return retval;
        }

        /// <summary>
        /// Unlike ClearCachedListViewModel, this drops the model reference without detaching its
        /// elements from their parents.
        /// </summary>
        public void ClearCache()
        {
            _CacheListItems.Clear();
            _CacheListViewModel = null;
        }

        public const bool DroidUsesDummy = false;

        public abstract IEnumerable<IListItem> GetRowsForModel();

        /// <summary>
        /// By default the selection runs the item's selection action in this context; position and
        /// data are not used here.
        /// </summary>
        public virtual void SelectItem(IListItem selectedItem, int position, object data = null)
        {
            selectedItem.GetSelectionAction().PerformInContext(this);
        }

        /// <summary>
        /// Row deletion is off by default; subclasses override this together with DeleteRow.
        /// </summary>
        public virtual bool CanDeleteRow(int rowIndex)
        {
            return false;
        }

        public virtual bool DeleteRow(int rowIndex)
        {
            return false;
        }

        /// <summary>
        /// Returns true only when the item has an accessory action and that action reports success.
        /// In every other case, including when there is no action, the item's
        /// HandleAccessoryFailure runs.
        /// </summary>
        public bool AccessoryButtonTapped(IListItem item, int position)
        {
            var action = item.GetAccessoryAction();
            var result = false;
            if (action != null)
                result = action.PerformInContext(this);
            if (!result)
            {
                item.HandleAccessoryFailure();
            }
            return result;
        }

        protected IListViewModel _CacheListViewModel { get; set; }

        /// <summary>
        /// Clears the field first, then detaches each row's existing element from its parent. Rows
        /// that never created an element are skipped.
        /// </summary>
        protected virtual void ClearCachedListViewModel()
        {
            var model = _CacheListViewModel;
            if (model != null)
            {
                _CacheListViewModel = null;
                foreach (var item in model)
                {
                    var element = item.GetExistingElement();
                    if (element != null)
                        element.SetParent(null);
                }
            }
        }

        public virtual LinearMeasure GetMinimumRowHeight()
        {
            return ListViewModelDefaults.MinimumRowHeight;
        }

        /// <summary>
        /// Runs after every create or update of the model, so the minimum row height is applied
        /// again each time.
        /// </summary>
        public virtual void AfterCreateOrUpdateModel(IListViewModel model)
        {
            model.MinimumRowHeight = GetMinimumRowHeight();
        }

        public virtual IListViewModelFactory GetListViewModelFactory()
        {
            return ListViewModelFactories.Default;
        }

        /// <summary>
        /// Builds the model from fresh rows. If a cached model already exists, it is emptied and
        /// refilled in place, and a debug breakpoint marks that path as unexpected. The result is
        /// not stored here; GetListViewModel stores it.
        /// </summary>
        public virtual IListViewModel CreateListViewModel()
        {
            var model = _CacheListViewModel;

            var factory = GetListViewModelFactory();

            var rows = GetRowsForModel();
            if (model == null)
            {
                model = factory.Create(null, rows, this);
            }
            else
            {
                CommonDebug.ShouldNeverHappenBreakpoint();
                model.Clear();
                foreach (var row in rows)
                    model.Add(row);
            }
            AfterCreateOrUpdateModel(model);
            
            return model;
        }

        public void ReloadCacheModelRows()
        {
            var model = _CacheListViewModel;
            var rows = GetRowsForModel();
            // The current cached model, which may be null, is passed to CreateOrUpdate, and
            // whatever it returns replaces the cache.
            var newModel = ListViewModel.CreateOrUpdate(null, rows, this, model);
            _CacheListViewModel = newModel;
            AfterCreateOrUpdateModel(newModel);
        }

        /// <summary>
        /// With no native object there is nothing on screen to refresh, so it only records a major
        /// reload for the next resume. Otherwise Reload is marshalled onto the main thread.
        /// </summary>
        public void AnyThreadReload()
        {
            if (GetNativeObject() == null)
            {
                ClearCachedElement(true);
                return;
            }
            this.PerformOnMainThread(() =>
            {
                Reload();
            }, true);
        }

        public override bool Reload()
        {
            // Read before any reloading so that every item sees the same reload type.
            ReloadType reloadType = GetReloadTypeNextOrCurrentResume();
            // Row work happens only when a model has already been built; otherwise only the base
            // Reload runs.
            if (_CacheListViewModel != null)
            {
                ReloadCacheModelRows();
                foreach (var listItem in _CacheListViewModel)
                    listItem.HandleContextReload(reloadType);
                var realViewModel = GetListViewModel();
                var arranged = RectangleFAdditions.NaN;
                if (realViewModel != null)
                {
                    arranged = realViewModel.GetArranged();
                    var nativeElement = realViewModel.GetNativeElement();
                    // Layout is redone only when the view was arranged before. It is cleared and
                    // laid out in the same rectangle, then reloaded natively; with no native
                    // element yet, the reload is deferred to the next update.
                    if (!RectangleFAdditions.IsNaNOrEmpty(arranged))
                    {
                        if (nativeElement != null)
                        {
                            realViewModel.ClearLayout(true);
                            realViewModel.Layout(arranged);
                            realViewModel.NativeReload(false);
                        }
                        else
                        {
                            realViewModel.ForceReloadNextUpdate();
                        }
                    }
                }
            }
            // Always returns true, whatever the outcome of the base Reload.
            base.Reload();
            return true;
        }

        public virtual IListViewModel GetListViewModel()
        {
            var retval = _CacheListViewModel;
            if (retval == null)
            {
                var pre = CreateListViewModel();

                // Wrapping happens only here, on first creation; later updates replace the cached
                // model directly.
                retval = PossiblyWrapListViewModel(pre);

                _CacheListViewModel = retval;
            }

            return retval;
        }

        public virtual IListViewModel PossiblyWrapListViewModel(IListViewModel rawModel)
        {
            return rawModel;
        }

        public override void OnPause()
        {
            // GetListViewModel creates the model if none exists, so the scroll offset can always
            // be saved before the base pause runs.
            GetListViewModel().CacheNativeScrollOffset();
            base.OnPause();
        }
    }
}
