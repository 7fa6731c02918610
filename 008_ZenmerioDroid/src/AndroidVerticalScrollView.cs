/*
 * Shows a scroll model's content in a vertically scrolling Android view, following the same
 * pattern as the horizontal scroller. It uses one container layout, builds the content lazily once
 * the content element has a positive arranged size, and otherwise defers the build through a
 * post-arrange hook on the model. Layout updates resize the view and its content, then post a
 * scroll update that consumes the model's suggested scroll and scrolls by the computed vertical
 * delta. Unlike the horizontal version, a deferred build may defer again, a delta that falls short
 * always puts the suggestion back, and detaching from the window disconnects the model.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;

using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Debugging;

using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Graphics.ListView;

using Splat;
using Zenmerio.Calculator.Droid;
namespace Zenmerio.Droid
{
    public class AndroidVerticalScrollView
        : ScrollView
        , INativeScrollElement
        , IScrollableNativeElement
        , ISwitchToMainThread
    {
        public ScrollElement ScrollElement { get; set; } = null;
        public AndroidElementContainerLayout ContentContainerLayout { get; set; }
        public INativeElement GetNativeElementChild()
        {
            var layout = ContentContainerLayout;
            var child = layout.NativeView;
            return child;
        }

        public AndroidVerticalScrollView(Context context, ScrollElement element)
            : base(context)
        {
            CommonDebug.LogColored(3, "CREATED", this);
            ScrollElement = element;
            VerticalScrollBarEnabled = false;
            CreateOrUpdateContent();
        }

        public static AndroidVerticalScrollView GetOrCreate(
            ViewGroup parent,
            ScrollElement model)
        {
            // Each call creates a new view and adds it to parent.
            var scrollView = new AndroidVerticalScrollView(
                parent.Context,
                model);
            parent.AddView(scrollView);
            return scrollView;
        }

        //INativeScrollElement implementation ---

        public void UpdateContentSizeFromModel()
        {
            var layout = ContentContainerLayout;
            var view = layout.View;
            // Needs the content view to exist. The model's size goes into its layout parameters
            // before the container lays out again.
            view.UpdateLayoutParamsFromModel();
            layout.RequestLayout();
        }

        /// <summary>
        /// Same lazy creation as the horizontal scroller, but a zero size when delaying is not
        /// allowed throws NotSupportedException.
        /// </summary>
        public void CreateContent(bool canDelay)
        {
            var layout = ContentContainerLayout;
            if (layout.View == null)
            {
                var scroller = ScrollElement;
                var element = scroller.GetScrollContentElement();
                var available = element.Arranged.Size;
                // Example: an arranged size of 320 by 0 defers through the model hook when
                // canDelay is true and throws otherwise.
                if (available.Width > 0 && available.Height > 0)
                {
                    layout.CreateContentView(
                        element,
                        available,
                        true);
                }
                else if (canDelay)
                {
                    // ModelWasArranged runs after the model's next arrange and calls back here
                    // with canDelay true.
                    scroller.PostArrangeAction = ()
                        => ModelWasArranged();
                }
                else
                    throw new NotSupportedException();

            }
        }

        public void AddElementContainerLayout()
        {
            var layout = ContentContainerLayout;
            if (layout == null)
            {
                var context = Context;
                layout = new AndroidElementContainerLayout(context);
                // Uses a wrap-content width and a fill-parent height, the same parameters the
                // horizontal scroller gives its container.
                var layoutParams = new LayoutParams(
                    ViewGroup.LayoutParams.WrapContent,
                    ViewGroup.LayoutParams.FillParent);

                AddView(layout, layoutParams);

                ContentContainerLayout = layout;
            }
        }

        public void CreateOrUpdateContent()
        {
            AddElementContainerLayout();
            CreateContent(true);
        }


        public void ModelRequestsScroll()
        {
            // Posted so the scroll runs from the view's message queue on the UI thread.
            Post(UpdateScrollPositionFromModel);
        }

        /// <summary>
        /// The hook is cleared before layout so it runs once. CreateContent defers again if the
        /// model still has no size.
        /// </summary>
        public void ModelWasArranged()
        {
            var scrollElement = ScrollElement;
            scrollElement.PostArrangeAction = null;
            UpdateLayoutFromModel();

            // View changes happen on the UI thread, and the content is built before the container
            // pushes model layouts into it.
            this.RunOnUIThread(() =>
            {
                CreateContent(true);
                var containerLayout = ContentContainerLayout;
                containerLayout.UpdateAllLayouts();
            });
        }

        public PointF GetNativeScrollOffset()
        {
            // Only the vertical component is reported; x is always zero.
            var offsetY = ComputeVerticalScrollOffset();
            var offset = new PointF(
                0.0f,
                (float)offsetY);
            return offset;
        }

        public ThicknessF GetScrollerPadding(bool includingInvisibleScrollers)
        {
            var padding = ThicknessF.Zero;
            return padding;
        }

        public string ToShortString() => this.ToAndroidShortString();
        public IEnumerable<object> GetTreeDescriptionChildren()
            => this.GetAndroidChildren();
        public bool RequiresMainThreadForTreeDescription() => false;

        //NativeElement ---

        public IEnumerable<INativeElement> GetNativeElementChildren()
        {
            // Always empty; the content is reached through GetNativeElementChild instead.
            var list = new List<INativeElement>();
            return list;
        }

        //ModelNativeImplementation ---

        public IElement GetModel()
        {
            var model = ScrollElement;
            return model;
        }

        public void ClearModel()
        {
            ScrollElement = null;
        }

        public void UpdateVisibilityFromModel()
        {
        }

        public RectangleF GetArranged()
        {
            return this.GetAndroidArranged();
        }

        protected override void OnDetachedFromWindow()
        {
            //If we don't call this the model View can be detached without being disposed.
            ((INativeElement)this).DisconnectModel();

            base.OnDetachedFromWindow();
        }

        //INativeScrollElement ---

        public void UpdateScrollPositionFromModel()
        {
            // When the content cannot scroll either way, the suggestion is never read, so it stays
            // on the model untouched.
            if (this.CanScrollVertically(1) || this.CanScrollVertically(-1))
            {
                var scrollElement = ScrollElement;
                CommonDebug.LogColoredPerSecond(3, this, "updating scroll");
                // Reading the suggestion clears it. A missing model, or a suggestion that is not a
                // ScrollViewScrollModel, ends the update.
                if (scrollElement != null && scrollElement.GetThenClearSuggestedScroll() is ScrollViewScrollModel model)
                {
                    var position = model.ScrollPosition;
                    var animate = model.Animate;
                    var rect = position.GetScrollToRectForModel(scrollElement);
                    var systemRect = rect.ToRect();
                    var nativeRect = systemRect.ToNative();
                    var dy = ComputeScrollDeltaToGetChildRectOnScreen(nativeRect);

                    // This is the target offset. A rect taller than the view aims its top just
                    // past the fading edge; otherwise its bottom aligns with the view's bottom.
                    // Example: top 1000, bottom 1200, Height 800 and ScrollY 100 give 1200 - 800 -
                    // 100 = 300.
                    var myYBottom = systemRect.Height > Height
                        ? systemRect.Top - ScrollY - VerticalFadingEdgeLength
                        : systemRect.Bottom - Height - ScrollY;

                    // A delta short of that offset is treated as coming from unfinished views. The
                    // suggestion is stored back with no retry limit, and no scroll is made.
                    if (dy < myYBottom)
                    {
                        scrollElement.SuggestedScroll = model;
                        var content = scrollElement.GetScrollContentElement();
                        content.DebugNameStartsWith(true, "Debug");
                        return;
                    }
                    else
                    { 
                        if (animate)
                            SmoothScrollBy(0, dy);
                        else
                            ScrollBy(0, dy);
                    }
                }
            }
        }

        public void UpdateLayoutFromModel()
        {
            this.UpdateLayoutParamsFromModel();
            UpdateContentSizeFromModel();
            // The scroll update is posted to run later on the UI thread, after the size updates
            // above.
            Post(UpdateScrollPositionFromModel);
        }

        public InvalidationType PendingInvalidations { get; set; }

        void IInvalidate.Invalidate(InvalidationType type)
            => this.PostMainThreadInvalidate(type);

        public void ActOnMainThread(System.Action action)
            => this.RunOnUIThread(action);

        public SizeF GetScrollContentSize()
        {
            var layout = ContentContainerLayout;
            // Needs the container to exist; the result is the container's native size, not the
            // model's.
            var size = layout.GetNativeSize();
            return size;
        }
    }//***** class AndroidVerticalScrollView *****
}//***** namespace Zenmerio.Droid
