/*
 * Builds a list screen's content as a cached ListViewSectionModel, filled from the rows a subclass
 * returns in GetRowsForModel and finished by AfterCreateOrUpdateModel. GetModel creates that model
 * once and keeps it. Because GetCacheElement returns it, the base class's pause and resume work on
 * the list model. On resume, the reload type decides whether the model is kept, dropped for a full
 * rebuild, or refilled in place by ReloadCacheModelRows. Row taps run the item's selection action
 * and accessory taps its accessory action, both against this context.
 */
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Notifications;
using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Contexts
{
    public abstract class AbstractListScreenContext : AbstractScreenContext, IListScreenContext, IListSelectionHandler
    {
        #region Caching

		private ListViewSectionModel _CacheModel;

			 /// <summary>
			 /// List items keyed by string and kept until ClearCache; this is separate from the
			 /// section model, which ClearCache leaves in place.
			 /// </summary>
			 private Dictionary<string, IListItem> _CacheListItems { get; }
		= new Dictionary<string, IListItem>();



		/// <summary>
		/// Returns the cached item for key, calling getter only on a miss and storing its result.
		/// If getter returns null, null is stored, so the next call sees null again and runs getter
		/// again.
		/// </summary>
		public IListItem GetOrCreateListItem(string key, Func<IListItem> getter)
		{
			var dict = _CacheListItems;

			var result = dict.GetValueOrDefault(key);

			if (result == null)
			{
				result = getter();
				dict[key] = result;
			}

			return result;
		}

		public void ClearCache()
		{
			_CacheListItems.Clear();
		}

		#endregion Caching

		#region IListSelectionHandler

		/// <summary>
		/// Asks the tapped item for its selection action and runs it with this context; position
		/// and data are not used here.
		/// </summary>
		public virtual void SelectItem(IListItem selectedItem, int position, object data = null)
		{
			var action = selectedItem.GetSelectionAction();
			action.PerformInContext(this);
		}

		/// <summary>
		/// Rows cannot be deleted by default: both this method and DeleteRow return false until a
		/// subclass overrides them.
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
		/// An item without an accessory action, or whose action fails, gets HandleAccessoryFailure.
		/// </summary>
		public bool AccessoryButtonTapped(IListItem item, int position)
		{
			// Returns true only when the item has an accessory action and that action reports
			// success.
			var action = item.GetAccessoryAction();
			var result = action != null && action.PerformInContext(this);
			if (!result)
			{
				item.HandleAccessoryFailure();
			}
			return result;
		}

		#endregion IListSelectionHandler

        protected override IElement GetCacheElement()
        {
            return _CacheModel;
        }

        public virtual void AfterCreateOrUpdateModel(ListViewSectionModel model)
        {
            model.MinimumRowHeight = ListViewModelDefaults.MinimumRowHeight;
        }

        /// <summary>
        /// Expected to run only when no model is cached, so a cached model hits the debug
        /// breakpoint. The model it returns is not stored here; GetModel does that.
        /// </summary>
        public virtual ListViewSectionModel CreateModel()
        {
            var cacheModel = _CacheModel;

            if(cacheModel != null)
            {
                CommonDebug.ShouldNeverHappenBreakpoint();
            }

            var rows = GetRowsForModel();
            var titleBarInfo = GetTitleBarInfo();

			if (cacheModel == null)
			{

				cacheModel = new ListViewSectionModel(rows, this);
				
			}
			else
			{
				cacheModel.Clear();

				foreach (var row in rows)
				{
					cacheModel.Add(row);
				}
			}

			var screen = Screen.MainScreen;

			// Runs the post-build step on the new or refilled model before returning it; overrides
			// that skip the base call lose the default minimum row height.
			AfterCreateOrUpdateModel(cacheModel);

            return cacheModel;
        }

        /// <summary>
        /// Lazily builds the model on first use and keeps it in _CacheModel. Later calls return the
        /// same instance until UpdateModelOnResume drops it.
        /// </summary>
        public virtual ListViewSectionModel GetModel()
        {
            var model = _CacheModel;

            if(model == null)
            {
                model = CreateModel();
                _CacheModel = model;
            }

            return model;
        }

        public abstract IEnumerable<IListItem> GetRowsForModel();

        public IListViewModel GetListViewModel()
        {
            return GetModel() as IListViewModel;
        }

		protected override IElement CreateElement()
		{
			var model = CreateModel();
			return model;
		}

		public override IElement GetContentElement()
		{
			var model = GetModel();
			var content = model;
			return content;
		}

		/// <summary>
		/// Fetches the rows again and lets ListViewSectionModel.CreateOrUpdate reuse the cached
		/// model where it can. It then stores the result and reapplies AfterCreateOrUpdateModel.
		/// </summary>
		public void ReloadCacheModelRows()
		{
			var cacheModel = _CacheModel;
			var titleBarInfo = GetTitleBarInfo();
			var rows = GetRowsForModel();

			var newModel = ListViewSectionModel.CreateOrUpdate(rows, this, cacheModel);
			_CacheModel = newModel;
			AfterCreateOrUpdateModel(newModel);
		}

		/// <summary>
		/// Saves the list's native scroll offset on the model before the base pause; GetModel
		/// builds a model first if none is cached.
		/// </summary>
		public override void OnPause()
		{
			var model = GetModel();
			model.CacheNativeScrollOffset();
			base.OnPause();
		}

		public override void UpdateModelOnResume()
		{
			var reloadType = GetReloadTypeOnResume();

			switch (reloadType)
			{
				case ReloadType.None:
					{
						ResumeElement();
					}
					break;
				case ReloadType.Full:
					{
						// Only drops the model and resumes nothing; the next GetModel or
						// GetContentElement rebuilds it from fresh rows.
						_CacheModel = null;
					}
					break;
				case ReloadType.ListViewRowsKeepCachedElements:
					{
						ReloadCacheModelRows();
						ResumeElement();
					}
					break;
				default:
					{
						// Any other reload type falls to the base, which reads the reload type
						// again and acts only on None and Full.
						base.UpdateModelOnResume();
					}
					break;
			}
		}
       
    }
}
