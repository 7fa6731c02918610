/*
 * Hosts a scroll model's content inside a native Android horizontal scroll view and keeps the two
 * in step. Content is built lazily. A container layout is added once, and the content view inside
 * it is created only when the model's content element has been arranged to a positive size.
 * Otherwise creation waits for the model's post-arrange callback. Invalidations are routed through
 * the UI thread to MainThreadInvalidate, which refreshes layout and then content. Scroll requests
 * from the model are posted so they run after layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common.Maths;
using Splat;

namespace Zenmerio.Calculator.Droid
{
    public class HorizontalAndroidScrollView : HorizontalScrollView, INativeElement, IScrollableNativeElement, IMainThreadInvalidate, IGetNativeScrollOffset
    {
        private HorizontalAndroidScrollView(Context context, ScrollElement element)
            : base(context)
        {
            ScrollElement = element;
            // Hides the horizontal scroll bar; scrolling itself is unaffected.
            HorizontalScrollBarEnabled = false;

            CreateOrUpdateContent();
        }

        public ScrollElement ScrollElement { get; set; }

        public ElementContainerLayout ContentContainerLayout { get; set; }

        public INativeElement GetNativeElementChild()
        {
            var container = ContentContainerLayout;
            var contentContainer = container.NativeView;

            return contentContainer;
        }

        /// <summary>
        /// Builds a new view on every call and appends it to the parent; the constructor has
        /// already added the container and tried to create content.
        /// </summary>
        public static HorizontalAndroidScrollView GetOrCreate(ViewGroup parent, ScrollElement model)
        {
            var scrollView = new HorizontalAndroidScrollView(parent.Context, model);

            parent.AddView(scrollView);

            return scrollView;
        }

        public void UpdateContentSizeFromModel()
        {
            var container = ContentContainerLayout;
            var contentView = container.View;

            contentView.UpdateLayoutParamsFromModel();
            container.RequestLayout();
        }

        /// <summary>
        /// Does nothing once a content view exists. With no view yet, a content element sized 0 in
        /// either dimension is not built: with canDelay the build waits for the model's next
        /// arrange, otherwise it throws NotSupportedException.
        /// </summary>
        public void CreateContent(bool canDelay)
        {
            var container = ContentContainerLayout;
            var contentView = container.View;

            if (contentView == null)
            {
                var scrollElement = ScrollElement;
                var element = scrollElement.GetContentElement();
                var size = element.Arranged.Size;

                if (size.Width > 0 && size.Height > 0)
                {
                    container.CreateContentView(element, size);
                }
                else if (canDelay)
                {
                    scrollElement.PostArrangeAction = () => { ModelWasArranged(); };
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        public void AddElementContainerLayout()
        {
            var container = ContentContainerLayout;

            if (container == null)
            {
                var context = Context;

                container = new ElementContainerLayout(context);
                // -2 and -1 are Android's WRAP_CONTENT and MATCH_PARENT, so the container is as
                // wide as its content, which lets it scroll sideways, and it fills the height.
                var layout = new FrameLayout.LayoutParams(-2, -1);
                AddView(container, layout);
                ContentContainerLayout = container;
            }
        }

        public void CreateOrUpdateContent()
        {
            AddElementContainerLayout();
            CreateContent(true);
        }

        /// <summary>
        /// Posting defers the scroll until queued layout work has run, so the view's width and
        /// offsets are current.
        /// </summary>
        public void ModelRequestsScroll()
        {
            Post
            (
                () => { UpdateScrollPositionFromModel(); }
            );
        }

        /// <summary>
        /// Clears the callback first so it runs once per arrange. The build defers again if the
        /// size is still not set.
        /// </summary>
        public void ModelWasArranged()
        {
            var scrollElement = ScrollElement;

            scrollElement.PostArrangeAction = null;

            UpdateLayoutFromModel();
            this.RunOnUiThread
            (
                () =>
                {
                    CreateContent(true);
                    var container = ContentContainerLayout;

                    container.UpdateAllLayouts();
                }
            );
        }

        public void DebugLog(params int[] logDelays)
        {
            this.LogStringTree(logDelays);
        }

        public void DidCreate()
        {
        }

        public PointF GetNativeScrollOffset()
        {
            // Only the horizontal offset is reported; Y is always 0.
            var scrollOffset = ComputeHorizontalScrollOffset();
            var result = new PointF(scrollOffset, 0);

            return result;
        }

        /// <summary>
        /// Always empty; the single child is exposed through GetNativeElementChild instead.
        /// </summary>
        public ICollection<INativeElement> GetNativeElementChildren()
        {
            var result = new List<INativeElement>();

            return result;
        }

        public Core.Graphics.Framework.IElement GetModel()
        {
            var model = ScrollElement;

            return model;
        }

        public void UpdateVisibilityFromModel()
        {
        }

        /// <summary>
        /// Takes the pending scroll request from the model, which clears it, and scrolls by the
        /// delta Android computes to bring the target rectangle on screen.
        /// </summary>
        public void UpdateScrollPositionFromModel()
        {
            var scrollElement = ScrollElement;
            var flag = scrollElement.GetThenClearSuggestedScroll();

            if (flag != null)
            {
                var state = flag.ScrollPosition;
                var animate = flag.Animate;
                var rect = state.GetScrollToRect();
                var rectangle = rect.ToRect();

                var rect2 = rectangle.ToNative();

                var scrollDelta = ComputeScrollDeltaToGetChildRectOnScreen(rect2);

                // If the delta falls short of the target's right edge minus the visible width and
                // current offset, the request is put back on the model for a later pass. Example:
                // Right 900, Width 300 and ScrollX 100 give 500, so a delta of 400 restores the
                // request and a delta of 500 scrolls.
                var scrollPosition = rectangle.Right - Width - ScrollX;
                if (scrollDelta < scrollPosition)
                {
                    scrollElement.SuggestedScroll = flag;

                    return;
                }

                // Animate picks a smooth scroll; otherwise the offset jumps at once.
                if (animate)
                {
                    SmoothScrollBy(scrollDelta, 0);
                }
                else
                {
                    ScrollBy(scrollDelta, 0);
                }
            }
        }

        /// <summary>
        /// Updates this view's layout parameters and the content's, then posts the scroll update so
        /// it reads the new layout.
        /// </summary>
        public void UpdateLayoutFromModel()
        {
            this.UpdateLayoutParamsFromModel();
            UpdateContentSizeFromModel();
            Post
            (
                () => { UpdateScrollPositionFromModel(); }
            );
        }

        /// <summary>
        /// Invalidation from the model is not handled here directly; it is handed to the UI thread
        /// and ends in MainThreadInvalidate.
        /// </summary>
        void INativeElement.Invalidate()
        {
            this.PostMainThreadInvalidate();
        }

        public void MainThreadInvalidate()
        {
            // Layout comes first; CreateOrUpdateContent then builds the content view if it does
            // not exist yet.
            UpdateLayoutFromModel();
            CreateOrUpdateContent();
        }
    }
}
