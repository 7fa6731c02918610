/*
 * Shows a scroll model's content in a horizontally scrolling Android view. Creation adds one
 * container layout and builds the content in it once the model's content element has a positive
 * arranged size; until then, a post-arrange hook on the model defers the build to
 * ModelWasArranged. UpdateLayoutFromModel resizes the view and its content, then posts
 * UpdateScrollPositionFromModel. That method consumes the model's suggested scroll and scrolls by
 * the computed horizontal delta, putting the suggestion back once if the delta falls short.
 */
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
    public class AndroidHorizontalScrollView
        : HorizontalScrollView, INativeElement
        , INativeScrollElement
    { 
        public ScrollElement ScrollElement { get; set; }

        public AndroidElementContainerLayout ContentContainerLayout { get; set; }
        public INativeElement GetNativeElementChild()
        {
            var layout = ContentContainerLayout;
            var child = layout.NativeView;
            return child;
        }

        /// <summary>
        /// While a TouchDelegate is set, the scroller never intercepts, so touches reach the
        /// children instead of starting a scroll.
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            if (TouchDelegate != null)
                return false;
            else
                return base.OnInterceptTouchEvent(ev);
        }


        private AndroidHorizontalScrollView(Context context, ScrollElement element)
            : base(context)
        {
            ScrollElement = element;

            HorizontalScrollBarEnabled = false;
            CreateOrUpdateContent();
        }


        /// <summary>
        /// Each call builds a new scroll view for the model and appends it to parent; no existing
        /// view is looked up.
        /// </summary>
        public static AndroidHorizontalScrollView GetOrCreate(
            ViewGroup parent,
            ScrollElement model)
        {
            var scrollView = new AndroidHorizontalScrollView(
                parent.Context,
                model);
            parent.AddView(scrollView);
            return scrollView;
        }

        //INativeScrollElement implementation ---

        public void UpdateContentSizeFromModel()
        {
            // Needs the container and its content view to exist. The content's layout parameters
            // are refreshed from the model before the container is asked to lay out again.
            var layout = ContentContainerLayout;
            var view = layout.View;
            view.UpdateLayoutParamsFromModel();
            layout.RequestLayout();
        }

        public void CreateContent(bool canDelay)
        {
            var layout = ContentContainerLayout;
            // Content is built only once; a container that already holds a view is left alone.
            if (layout.View == null)
            {
                var scroller = ScrollElement;
                if (CommonDebug.ReturningNullCheck(scroller))
                {
                    var content = scroller.GetScrollContentElement();
                    if (CommonDebug.ReturningNullCheck(content))
                    {
                        var available = content.Arranged.Size;
                        // A zero or negative side means the content has not been arranged yet.
                        // Example: an arranged size of 0 by 480 defers when canDelay is true and
                        // does nothing when it is false.
                        if (available.Width > 0 && available.Height > 0)
                        {
                            layout.CreateContentView(
                                content,
                                available,
                                true);
                        }
                        else if (canDelay)
                        {
                            // The hook calls ModelWasArranged after the model's next arrange, and
                            // that call retries with canDelay false, so it cannot defer a second
                            // time.
                            scroller.PostArrangeAction = ()
                                => ModelWasArranged();
                        }
                    }
                }
            }
        }


        public void AddElementContainerLayout()
        {
            var layout = ContentContainerLayout;
            if (layout == null)
            {
                var context = Context;
                layout = new AndroidElementContainerLayout(context);
                // A wrap-content width lets the content grow wider than the scroller, which is
                // what gives it room to scroll horizontally; the height fills the scroller.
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
            Post(UpdateScrollPositionFromModel);
        }

        public void ModelWasArranged()
        {
            var scrollElement = ScrollElement;
            // The hook is cleared first so that it runs once per registration.
            scrollElement.PostArrangeAction = null;
            UpdateLayoutFromModel();

            // The content build and the container layout go to the UI thread because Android view
            // trees may only be changed there.
            this.RunOnUIThread(() =>
            {
                CreateContent(false);
                var containerLayout = ContentContainerLayout;
                containerLayout.UpdateAllLayouts();
            });
        }

        public PointF GetNativeScrollOffset()
        {
            var offsetX = ComputeHorizontalScrollOffset();
            var offset = new PointF(
                (float)offsetX,
                0.0f);
            return offset;
        }

        //NativeElement ---

        public IEnumerable<INativeElement> GetNativeElementChildren()
        {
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

        public RectangleF GetArranged()
        {
            return this.GetAndroidArranged();
        }

        public void UpdateVisibilityFromModel()
        {
        }

        //INativeScrollElement ---

        private int ScrollFailCount { get; set; }
        public void UpdateScrollPositionFromModel()
        {
            var scrollElement = ScrollElement;
            // Reading the suggestion clears it from the model, so a scroll that should be retried
            // has to be stored back.
            if (scrollElement.GetThenClearSuggestedScroll() is ScrollViewScrollModel model)
            {
                var position = model.ScrollPosition;
                var animate = model.Animate;
                var rect = position.GetScrollToRectForModel(scrollElement);
                var systemRect = rect.ToRect();
                var nativeRect = systemRect.ToNative();
                var dx = ComputeScrollDeltaToGetChildRectOnScreen(nativeRect);

                // This is the distance that brings the target's right edge to the view's right
                // edge. Example: right 900, width 300 and ScrollX 200 give 400, so a computed dx
                // of 0 falls short of it.
                var myY = systemRect.Right - Width - ScrollX;

                if (dx < myY)
                {
                    //The compute scroll delta gets temporarily set to 0 before the views are completed,
                    //  so the scroll won't work.
                    //Try a few times.
                    ScrollFailCount++;
                    // On the first shortfall the model is stored back for a later pass. From the
                    // second shortfall on, the suggestion stays cleared and no scroll happens.
                    if (ScrollFailCount < 2)
                    {
                        scrollElement.SuggestedScroll = model;
                        return;
                    }
                }
                else
                {
                    if (animate)
                        SmoothScrollBy(dx, 0);
                    else
                        ScrollBy(dx, 0);
                    ScrollFailCount = 0;
                }
            }
        }

        public ThicknessF GetScrollerPadding(bool includingInvisibleScrollers)
        {
            var padding = ThicknessF.Zero;
            return padding;
        }

        //AndroidElementSizer

        public void UpdateLayoutFromModel()
        {
            this.UpdateLayoutParamsFromModel();
            UpdateContentSizeFromModel();

            // Posted so the scroll position is worked out later on the UI thread, after the size
            // changes above have been queued.
            Post(UpdateScrollPositionFromModel);
        }

        void IInvalidate.Invalidate(InvalidationType type)
            => this.PostMainThreadInvalidate(type);

        public InvalidationType PendingInvalidations { get; set; }

        public string ToShortString() => this.ToAndroidShortString();
        public IEnumerable<object> GetTreeDescriptionChildren()
            => this.GetAndroidChildren();
        public bool RequiresMainThreadForTreeDescription() => false;

        public SizeF GetScrollContentSize()
        {
            var size = ContentContainerLayout.GetNativeSize();
            return size;
        }
    }//***** class AndroidHorizontalScrollView *****
}//***** namespace Zenmerio.Droid
