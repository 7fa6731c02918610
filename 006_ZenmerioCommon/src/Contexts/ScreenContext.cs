/*
 * Base for screens: it lazily creates and caches a content element and a window element, and wraps
 * the content in top and bottom bars built from the last known screen metadata. It also tracks one
 * modal child at a time. Reload requests that cannot run at once, because the screen is paused or
 * popping, raise _MinimumReloadTypeNextResume. OnResume applies the larger of that value and the
 * default reload type in UpdateModelOnResume, then resets it to None. Replacing the cached element
 * pauses and kills the old element tree. Font size changes, and purchase upgrades where allowed,
 * are routed to ReloadWhenPossible.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Resources;

namespace Zenmerio.Common.Contexts
{
    public abstract class ScreenContext : ScreenContextRoot
    {
        /// <summary>
        /// Static and set to whichever context resumed last, in OnResume.
        /// </summary>
        public static IScreenContext CurrentDebugPurposesForNow
        {
            get; set;
        }
        public string BackOverride { get; set; }

        public override bool WantsProUpgradeBottomBar()
        {
            return false;
        }

        public override Color GetBackgroundColor()
        {
            return Color.White;
        }

        public override string GetHelpHtml()
        {
            return HelpManager.GetHelpHtml();
        }

        public HelpHtmlManager HelpManager { get; set; } = new HelpHtmlManager();

        /// <summary>
        /// Held weakly so this context does not keep the metadata alive; GetElement copes with
        /// getting null back.
        /// </summary>
        private WeakReference<ScreenElementMetadata> _LastKnownMetaReference
        {
            get; set;
        }

        private ScreenElementMetadata GetLastKnownMeta()
        {
            return _LastKnownMetaReference.TryGetTarget();
        }

        private void SetLastKnownMeta(ScreenElementMetadata meta)
        {
            _LastKnownMetaReference = WeakReferenceAdditions.CreateOrUpdate(meta, _LastKnownMetaReference);
        }

        /// <summary>
        /// Returns null when no element has been cached yet.
        /// </summary>
        public override object GetNativeObject()
        {
            return GetCacheElement()?.GetNativeObject();
        }

        public override bool ShouldRecreateOnPurchase()
        {
            return true;
        }

        public ScreenContext()
        {
            // Starts paused, so a Reload before the first OnResume only records a major reload for
            // later.
            _IsPaused = true;
            SetupScreenContextNotifications();
        }

        public override bool IsWeb()
        {
            return false;
        }

        public override string GetBackTitle(int maxLength = 10)
        {
            // Picks the first title that is non-empty and no longer than maxLength. With a limit
            // of 10, "Settings and more" (17 characters) is skipped and "Settings" (8) is chosen;
            // if nothing fits, "back" is returned.
            return GetTitleBarInfo(true).PossibleTitles.FirstOrDefault(str => str.IsNonempty() && str.Length <= maxLength) ?? "back";
        }

        public override void SetBackOverride(string backOverride)
        {
            BackOverride = backOverride;
        }

        /// <summary>
        /// Does not drop anything right away; it only schedules a major reload for the next resume.
        /// </summary>
        public void ClearCachedElement(bool includingNativeTree = true)
        {
            ForceMajorReloadNextResume();
        }

        public virtual ReloadType GetMajorReloadType()
        {
            return ReloadType.Full;
        }

        public override void ForceMajorReloadNextResume()
        {
            // Overwrites any lower minimum already recorded with this screen's major type.
            _MinimumReloadTypeNextResume = GetMajorReloadType();
        }

        public override void ScrollWheel(ScrollWheel wheel)
        {
            (_CacheElement as IScrollWheel)?.ScrollWheel(wheel);
        }

        public override void FontSizeSettingChanged()
        {
            // The element tree is told about the new font size only when the screen is not
            // popping, but a major reload is scheduled either way.
            if (!IsPopping)
                GetCacheElement()?.FontSizeSettingChangedTree();
            ForceMajorReloadNextResume();
        }

        public override BarPositioningStrategy GetAdPositioningStrategy()
        {
            return BarPositioningStrategies.NoBar;
        }

        BarPositionType _BannerAdPosition;
        public override BarPositionType BannerAdPosition
        {
            get
            {
                return _BannerAdPosition;
            }
            set
            {
                if (value != _BannerAdPosition)
                {
                    _BannerAdPosition = value;
                }
            }
        }

        /// <summary>
        /// The app's advice is returned as it is only when this context may show an ad; otherwise
        /// the answer is a definite false.
        /// </summary>
        public override FuzzyBool WantsAd()
        {
            var app = AppType.Current;
            var local = this.CanHaveAd();
            var advice = app.HasAds();
            if (local)
                return advice;
            return FuzzyBool.False;
        }

        public override float GetAdTopMarginCoefficient()
        {
            return 0f;
        }

        public override bool IsBookmark()
        {
            return false;
        }

        IScreenContext ModalContext { get; set; }

        public override IScreenContext GetModalContext()
        {
            return ModalContext;
        }

        public override IScreenContext DoGetCurrentScreenContext()
        {
            // A showing modal takes precedence over this context.
            var modal = ModalContext;
            if (modal != null)
                return modal;

            return this;
        }

        void HandlePopNotification(Notification n)
        {
            // Reacts only when the sender is the modal currently shown; pops of other contexts are
            // ignored.
            if (ModalContext == n.Sender)
            {
                RemoveModalChild();
            }
        }

        /// <summary>
        /// Marks the modal as popping before removing it from the window, then calls OnDisappeared
        /// and clears the reference. Returns false, changing nothing, when there is no window or no
        /// modal.
        /// </summary>
        public override bool RemoveModalChild()
        {
            var popped = false;
            var win = GetWindowElement();
            if (win != null && ModalContext != null)
            {
                ModalContext.IsPopping = true;
                popped = win.RemoveModalChild();
                ModalContext.OnDisappeared();
                ModalContext = null;
            }
            return popped;
        }

        public void ShowModal(IScreenContext modalContext)
        {
            // The content element is obtained, and created if needed, before the modal is recorded
            // and given this context as parent; only then is it shown dimmed.
            var element = modalContext.GetContentElement();
            var window = GetWindowElement();
            ModalContext = modalContext;
            modalContext.SetParent(this);
            window.ShowModal(element, ModalStyles.Dimmed);
        }

        /// <summary>
        /// Records the metadata first. When the model is a TitleBarInfo, the existing bar is
        /// updated in place and its native subtree is rebuilt at the top bar frame of the wrapper's
        /// content bounds. For any other model, a title bar update request is posted instead.
        /// </summary>
        public override IBarElement UpdateTopBar(ScreenElementMetadata meta, bool invalidate = true)
        {
            SetLastKnownMeta(meta);
            var model = meta.TopBarType.CreateBarModel(this);
            var barElement = GetTopBarElement(model);
            if (barElement != null)
            {
                var combo = GetExistingTitleBarAndScreenContentWrapperElement();
                if (combo != null)
                {
                    var size = combo.ContentBounds().Size;
                    var fr = combo.TopBarFrame(size, true);
                    combo.RedoChildNativeTree(barElement, fr, ElementChildTypes.AllFrontEnd);
                }
                barElement.InvalidateTree(ElementChildTypes.AllFrontEnd);
            }
            else
            {
                WJNotificationCenter.DefaultCenter.Post(NotificationKey.UpdateTitleBarRequest, this, model);
            }
            return barElement;
        }

        public override Requirements LocalMetRequirements => AppType.Current.GetMetRequirements();

        public virtual ReloadType GetDefaultReloadTypeOnResume()
        {
            return ReloadType.None;
        }

        public override ReloadType GetReloadTypeNextOrCurrentResume()
        {
            var d = GetDefaultReloadTypeOnResume();
            var m = _MinimumReloadTypeNextResume;

            // The higher numeric enum value wins, so a forced major reload can only raise the
            // default type, never lower it.
            return (ReloadType)Math.Max((int)d, (int)m);
        }

        /// <summary>
        /// Assigning a different instance pauses and kills the old tree before replacing it;
        /// assigning the same instance changes nothing.
        /// </summary>
        IElement _CacheElement
        {
            get
            {
                return __CacheElement;
            }
            set
            {
                if (value != __CacheElement)
                {
                    if (__CacheElement != null)
                    {
                        __CacheElement.PauseTree();
                        __CacheElement.KillTree();
                    }
                }
                __CacheElement = value;
            }
        }
        IElement __CacheElement;

        protected virtual IElement GetCacheElement()
        {
            return _CacheElement;
        }

        /// <summary>
        /// Reads the field directly, which differs from GetCacheElement in subclasses that override
        /// it.
        /// </summary>
        internal IElement GetCacheElementDebugPurposesOnly()
        {
            return _CacheElement;
        }

        protected ReloadType _MinimumReloadTypeNextResume
        {
            get; set;
        }

        protected abstract IElement CreateElement();

        public override IElement GetContentElement()
        {
            // Extra bitmaps are loaded before the element is created, so the new element can use
            // them.
            var retval = GetCacheElement();
            if (retval == null)
            {
                LoadExtraBitmaps();
                retval = CreateElement();
                _CacheElement = retval;
            }
            return retval;
        }

        public virtual void PauseElement()
        {
            var element = GetCacheElement();
            if (element != null)
                element.PauseTree();
        }

        public virtual void ResumeElement()
        {
            var element = GetCacheElement();
            if (element != null)
                element.ResumeTree();
        }

        void SetupScreenContextNotifications()
        {
            // A font size change triggers ReloadWhenPossible.
            Notifications.WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, Notifications.NotificationKey.FontSizesChanged,
                () =>
                {
                    ReloadWhenPossible();
                });
            // Checked once, at construction; ShouldRecreateOnPurchase is virtual, so a subclass
            // override already applies here.
            if (AppEnvironment.PlatformApp.CouldProUpgrade() && ShouldRecreateOnPurchase())
            {
                Notifications.WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, Notifications.NotificationKey.UpgradePurchased,
                    () =>
                    {
                        ReloadWhenPossible();
                    });
            }
        }

        bool _IsPaused
        {
            get; set;
        }

        /// <summary>
        /// Does not pause the element tree; OnDisappeared does that.
        /// </summary>
        public override void OnPause()
        {
            _IsPaused = true;
            BannerAdPosition = BarPositionType.None;
        }

        public override bool IsPaused()
        {
            return _IsPaused;
        }

        public override void OnDisappeared()
        {
            PauseElement();
        }

        /// <summary>
        /// Full drops the content element, which kills its tree, and empties and clears the
        /// window's layout so the next window request rebuilds everything. RepositionAndRedraw
        /// invalidates only an element that already has a layout. Other types do nothing here.
        /// </summary>
        public virtual void UpdateModelOnResume()
        {
            var mode = GetReloadTypeNextOrCurrentResume();
            switch (mode)
            {
                case ReloadType.Full:
                    _CacheElement = null;
                    var win = _CacheWindowElement;
                    if (win != null)
                    {
                        win.Content = null;
                        win.ClearLayout(true);
                    }
                    break;
                case ReloadType.RepositionAndRedraw:
                    var el = GetCacheElement();
                    if (el != null && el.HasLayout)
                    {
                        el.InvalidateAllTree();
                        ResumeElement();
                    }
                    break;
                case ReloadType.None:
                    ResumeElement();
                    break;
            }
        }

        public void LoadExtraBitmaps()
        {
            foreach (var group in BitmapPathsToLoad())
                Bitmap.LoadAllBitmapVersions(group);
        }

        public virtual IEnumerable<ImageVersionGroupLoadInfo> BitmapPathsToLoad()
        {
            yield break;
        }

        public override void OnResume()
        {
            // Runs UpdateModelOnResume with the recorded minimum still in place, then resets it,
            // so each forced reload is used by one resume only.
            LoadExtraBitmaps();
            _IsPaused = false;
            IsPopping = false;
            UpdateModelOnResume();
            _MinimumReloadTypeNextResume = ReloadType.None;
            CurrentDebugPurposesForNow = this;
        }

        WindowElement _CacheWindowElement
        {
            get; set;
        }

        public override WindowElement GetWindowElement()
        {
            // Created once and kept for the life of the context.
            if (_CacheWindowElement == null)
            {
                _CacheWindowElement = new WindowElement();
            }
            return _CacheWindowElement;
        }


        IBarElement GetExistingTopBarElement()
        {
            var combo = GetExistingTitleBarAndScreenContentWrapperElement();
            IBarElement barElement = null;
            if (combo != null)
            {
                barElement = combo.TopBar;
            }
            return barElement;
        }

        IBarElement GetTopBarElement(IBarModel model)
        {
            // Only a TitleBarInfo model produces a bar; a null or other model gives null.
            if (model is TitleBarInfo)
                return GetTitleBarElement((TitleBarInfo)model);
            return null;
        }

        TitleBarElement GetTitleBarElement(TitleBarInfo info)
        {
            var element = GetExistingTopBarElement();
            // Reuses the existing top bar and its parent, so the bar is updated instead of
            // duplicated.
            return TitleBarElement.CreateOrUpdate(element?.GetParent(), info, this, element);
        }

        public BarAndScreenContentWrapperElement GetExistingTitleBarAndScreenContentWrapperElement()
        {
            return _CacheWindowElement?.Content as BarAndScreenContentWrapperElement;
        }

        public IElement GetElement(ScreenElementMetadata meta = null)
        {
            // A null argument falls back to the weakly held last metadata, which may itself be
            // gone; a given argument replaces it.
            if (meta == null)
                meta = GetLastKnownMeta();
            else
                SetLastKnownMeta(meta);
            var model = meta?.GetTopBarModel(this);
            var content = GetContentElement();
            var barElement = GetTopBarElement(model);

            var combo = GetExistingTitleBarAndScreenContentWrapperElement();
            var existingBottomBar = combo?.BottomBar;
            var bottomBarElement = meta != null ? meta.GetOrCreateBottomBarElement(combo, this, existingBottomBar) : null;
            IElement newContent = null;
            // The content is wrapped only when there is a top or bottom bar; otherwise it is
            // returned bare.
            if (barElement != null || bottomBarElement != null)
            {
                newContent = BarAndScreenContentWrapperElement.GetOrCreate(null, barElement, content, combo, bottomBarElement);
            }
            else
            {
                newContent = content;
            }
            return newContent;
        }

        public override WindowElement GetWindowElement(ScreenElementMetadata meta)
        {
            var element = GetElement(meta);
            var window = GetWindowElement();
            // The window's content is reassigned on every call, even when the element is
            // unchanged.
            window.Content = element;
            return window;
        }

        public virtual InvalidationType GetInvalidationTypeForComponentResize(RectangleF fromRect, RectangleF toRect, bool force)
        {
            // Only a width change, or force, adds ListCells. Going from 320x480 to 320x400 redraws
            // the frame only, while 320 to 480 wide also invalidates the cells.
            var t = InvalidationType.FrameBackgroundDrawScroll;
            if (force || (fromRect.Width != toRect.Width))
                t |= InvalidationType.ListCells;
            return t;
        }

        public override void ResizeComponents(RectangleF fromRect, RectangleF toRect, ScreenElementMetadata meta, bool force)
        {
            var win = GetWindowElement(meta);
            var invalidationType = GetInvalidationTypeForComponentResize(fromRect, toRect, force);
            win.ReLayout(toRect, true, invalidationType);
        }

        /// <summary>
        /// Swaps in a freshly created content element without rebuilding the window. The steps are:
        /// detach the native child, drop the cache (killing the old tree), create the new element,
        /// hand it to the parent, size it to the window, relayout in place, and reattach natively.
        /// Returns false, changing nothing, unless there is a window, a cached element, a sane size
        /// and a parent that implements IGetSetContentElement.
        /// </summary>
        public bool ReloadWindowElement()
        {
            var retval = false;
            var win = _CacheWindowElement;
            var content = _CacheElement;
            if (win != null && content != null)
            {
                var size = win.Arranged.Size;
                if (size.IsSane())
                {
                    var parent = content.GetParent();
                    var get = parent as IGetSetContentElement;
                    if (get != null)
                    {
                        parent.RemoveNativeChild(content);
                        _CacheElement = null;
                        var newContent = GetContentElement();
                        get.SetContentElement(newContent);
                        newContent.SetDisplayMode(size);
                        win.ReLayoutInPlace(true);
                        parent.AddNativeChild(newContent);
                        retval = true;
                    }
                }
            }
            return retval;
        }

        public override ResizeHandlingType GetResizeHandling(SizeF oldSize, SizeF newSize)
        {
            return ResizeHandlingTypes.MoveStuffIfAddingOrRemovingBar(oldSize, newSize);
        }

        UndoManager _UndoManager;

        protected virtual bool IsUndoAware()
        {
            return false;
        }

        /// <summary>
        /// Created on first access only for undo-aware contexts; otherwise it stays null.
        /// </summary>
        public override UndoManager UndoManager
        {
            get
            {
                if (_UndoManager == null && IsUndoAware())
                    _UndoManager = new UndoManager();
                return _UndoManager;
            }
        }

        public override bool UpdateFromUndoState(IContextState state)
        {
            return false;
        }

        public override IContextState GetUndoState()
        {
            return null;
        }

        /// <summary>
        /// A paused screen defers the work as a major reload on resume; otherwise
        /// ReloadWindowElement is queued on the main thread. Always returns true, even though the
        /// queued swap may later do nothing.
        /// </summary>
        public override bool Reload()
        {
            if (IsPaused())
            {
                ForceMajorReloadNextResume();
            }
            else
            {
                this.PerformOnMainThread(() =>
                {
                    ReloadWindowElement();
                }, true);

            }
            return true;
        }

        public virtual bool ShouldTryReload()
        {
            return !IsPopping;
        }

        /// <summary>
        /// Because Reload always returns true in this class, the fallback here runs only when
        /// ShouldTryReload says no, for example while the screen is popping.
        /// </summary>
        public override void ReloadWhenPossible()
        {
            var did = false;
            if (ShouldTryReload())
                did = Reload();
            if (!did)
                ForceMajorReloadNextResume();
        }
    }
}
