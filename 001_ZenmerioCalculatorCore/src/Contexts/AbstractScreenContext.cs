/*
 * Gives screens a shared base: content is built once by the subclass's CreateElement, cached,
 * optionally wrapped with a title bar, and placed into one reused WindowElement. GetElement
 * decides the wrapping. A title bar appears only when the metadata asks for the core title bar and
 * GetTitleBarInfo returns non-null, and the wrapper holding bar and content is cached and reused.
 * When the screen disappears, the lifecycle methods pause the cached element and recycle its
 * native tree. On resume they either resume it or drop it for rebuilding, as GetReloadTypeOnResume
 * says. Ads are off unless a subclass opts in through CanHaveAd.
 */
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;

namespace Zenmerio.Calculator.Core.Contexts
{
	public abstract class AbstractScreenContext
		: ScreenContext
	{
		#region Abstract Functions

        public abstract override ScreenContextType GetScreenContextType();

        protected abstract override IElement CreateElement();



        #endregion Abstract Functions


		#region IAd

        public virtual bool CanHaveAd()
        {
            return false;
        }

		/// <summary>
		/// When CanHaveAd is true, the app type's HasAds answer decides; otherwise the screen
		/// returns FuzzyBool.False.
		/// </summary>
		public override FuzzyBool WantsAd()
		{
			var canHaveAd = CanHaveAd();
			var notIsPro = AppType.Current.HasAds();

			if (canHaveAd)
			{
				return notIsPro;
			}
			else
			{
				return FuzzyBool.False;
			}
		}

		public override float GetAdTopMarginCoefficient()
		{
			return 0;
		}

		#endregion IAd

		#region ITitle

        /// <summary>
        /// Defaults to no title bar, and returning null keeps GetElement and UpdateTitleBar from
        /// adding one. The overload below ignores tryHard and calls this one.
        /// </summary>
        public virtual TitleBarInfo GetTitleBarInfo()
        {
            return null;
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return GetTitleBarInfo();
        }

		#endregion ITitle

		#region IBookmark

        public override bool IsBookmark()
        {
            return false;
        }

		#endregion IBookmark

		#region TitleBar

        /// <summary>
        /// Rebuilds the title bar only when the metadata wants the core title bar and info exists;
        /// otherwise it returns null. The existing bar is updated through GetTitleBarElement. If a
        /// wrapper is cached, the bar's native tree is redone at a frame derived from the wrapper's
        /// current content size, and then the bar's tree is invalidated.
        /// </summary>
        public virtual TitleBarElement UpdateTitleBar(ScreenElementMetadata meta, bool invalidate)
        {
            var titleBarInfo = GetTitleBarInfo();

            var coreTitleBar = meta.TopBarType == BarModelFactories.Title;

            var shouldHaveTitleBar = coreTitleBar && titleBarInfo != null;

			TitleBarElement result = null;

			if (shouldHaveTitleBar)
			{

				result = GetTitleBarElement(titleBarInfo);

				if (result != null)
				{
					var screenWrapper = GetExistingTitleBarAndScreenContentWrapperElement();

					if (screenWrapper != null)
					{
						var windowSize = screenWrapper.ContentBounds().Size;
						var newTitleBarFrame = screenWrapper.TitleBarFrame(windowSize);

						screenWrapper.RedoChildNativeTree(result, newTitleBarFrame, ElementChildTypes.AllFrontEnd);
					}

					result.InvalidateTree(ElementChildTypes.AllFrontEnd);
				}
			}

			return result;
		}


		public override Requirements LocalMetRequirements
		{
			get
			{
				// Hands back a clone of the app type's met requirements rather than the instance
				// it returned.
				var result = AppType.Current.GetMetRequirements();
				var result2 = result.Clone();
				return result2;
			}
		}

        #endregion TitleBar

        public virtual ReloadType GetReloadTypeOnResume()
        {
            return ReloadType.None;
        }

        /// <summary>
        /// Creates the content on first call and caches it until a Full reload clears
        /// _CacheElement. It checks the virtual GetCacheElement, so an override of that method
        /// changes what counts here as already built.
        /// </summary>
        public override IElement GetContentElement()
        {
            var content = GetCacheElement();

            if (content == null)
            {
                content = CreateElement();
                _CacheElement = content;
            }

            return content;
        }

        #region Right Left Buttons
        public override void RightButtonPressed()
        {
        }

        public override void LeftButtonPressed()
        {
        }
        #endregion Right Left Buttons

        #region Lifecycle
        /// <summary>
        /// Pauses the cached element's tree, then recycles the native tree only when a native
        /// element exists; with nothing cached it does nothing.
        /// </summary>
        public override void PauseElement()
        {
            var element = GetCacheElement();
            if(element != null)
            {
                element.PauseTree();

                var native = element.GetNativeElement();

                if(native != null)
                {
                    element.RecycleNativeTree();
                }
            }
        }

        public override void ResumeElement()
        {
            var element = GetCacheElement();
            if(element != null)
            {
                element.ResumeTree();
            }
        }

		public override void OnPause()
		{
			base.OnPause();
		}

		/// <summary>
		/// Disappearing pauses the element and releases its native views through PauseElement.
		/// </summary>
		public override void OnDisappeared()
		{
            PauseElement();
		}

		/// <summary>
		/// None resumes the cached element in place. Full drops it so the next GetContentElement
		/// calls CreateElement again. Any other type does nothing here.
		/// </summary>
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
						_CacheElement = null;
                    }
                    break;
                default:
                    break;
            }
		}

		public override void OnResume()
		{
			// The base resume marks the screen unpaused and then runs UpdateModelOnResume.
			base.OnResume();
		}
		#endregion Lifecycle
	    #region NativeElements

        private WindowElement _CacheWindowElement { get; set; }
		/// <summary>
		/// One WindowElement is created lazily and reused for the screen's life;
		/// GetWindowElement(meta) replaces its content.
		/// </summary>
		public override WindowElement GetWindowElement()
		{
			if (_CacheWindowElement == null)
			{
				_CacheWindowElement = new WindowElement();
			}

			return _CacheWindowElement;
		}

        private IElement _CacheElement { get; set; }
        protected override IElement GetCacheElement()
        {
            return _CacheElement;
        }


        private TitleBarElement GetExistingTitleBarElement()
        {
            var titleBarAndScreen = _CacheTitleBarAndScreenContentWrapperElement;
            TitleBarElement result = null;

			if(titleBarAndScreen != null)
			{
				result = titleBarAndScreen.TitleBar;
			}
            return result;
        }

		/// <summary>
		/// Passes the existing bar and its parent to TitleBarElement.CreateOrUpdate, or null for
		/// both when no wrapper is cached yet.
		/// </summary>
		private TitleBarElement GetTitleBarElement(TitleBarInfo info)
        {
            var existing = GetExistingTitleBarElement();
            var result = TitleBarElement.CreateOrUpdate(existing?.GetParent(), info, this, existing);
            return result;
        }

		private TitleBarAndScreenContentWrapperElement _CacheTitleBarAndScreenContentWrapperElement { get; set; }

		public TitleBarAndScreenContentWrapperElement GetExistingTitleBarAndScreenContentWrapperElement()
		{
			var result = _CacheTitleBarAndScreenContentWrapperElement;
			return result;
		}

		/// <summary>
		/// Returns the content alone when no title bar is wanted. Otherwise it gets the bar, then
		/// gets or creates the wrapper from bar, content and the cached wrapper, and stores the
		/// result. On the content-only path the cached wrapper is left untouched.
		/// </summary>
		public IElement GetElement(ScreenElementMetadata meta)
        {
            var titleBarInfo = GetTitleBarInfo();

            var coreTitleBar = meta.TopBarType == BarModelFactories.Title;

            var shouldHaveTitleBar = coreTitleBar && titleBarInfo != null;

            var content = GetContentElement();
            IElement result;

            if (shouldHaveTitleBar)
            {
                var titleBar = GetTitleBarElement(titleBarInfo);

                var cached = _CacheTitleBarAndScreenContentWrapperElement;
                result = _CacheTitleBarAndScreenContentWrapperElement = TitleBarAndScreenContentWrapperElement.GetOrCreate(titleBar, content, cached);
            }
            else
            {
                result = content;
            }

            return result;
        }

        /// <summary>
        /// Builds the element for this metadata and sets it as the shared window's content on every
        /// call.
        /// </summary>
        public override WindowElement GetWindowElement(ScreenElementMetadata meta)
        {
            var content = GetElement(meta);
            var result = GetWindowElement();
            result.Content = content;
            return result;
        }
        #endregion NativeElements

		/// <summary>
		/// Defaults to the main screen pop key; subclasses may override it.
		/// </summary>
		public virtual NotificationKey PopKey
		{
			get
			{
				return NotificationKey.MainScreenContextPopKey;
			}
		}
	}
}
