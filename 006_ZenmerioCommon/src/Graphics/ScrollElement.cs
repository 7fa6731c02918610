/*
 * Abstract element that hosts one scroll content element and lays it out against a native
 * scroller. Measuring gives the content float.MaxValue along each scrolling axis, and the
 * available size minus the native scroller padding on the other axes. The element's own size then
 * either fills the available size or shrinks to the content plus padding, depending on the
 * direction and the ExpandToFill flags. Arranging gives the content the visible area unioned with
 * its measured size, then runs PostArrangeAction. A scroll request stores an optional suggested
 * model and invalidates the native element's scroll position.
 */
#region
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common.Debugging;
using System.Drawing;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
#endregion
namespace Zenmerio.Common.Graphics
{
    public abstract class ScrollElement : Element, IPostArrangeAction, Graphics.ListView.IScrollElement, IGetContentElement
    {
        public Action PostArrangeAction { get; set; }
        public override void Invalidate(InvalidationType type = InvalidationType.FrameBackgroundDraw)
        {
            base.Invalidate(type);
        }

        public ScrollDirection ScrollDirection { get; private set; }

        public abstract IScrollContentElement GetScrollContentElement();

        public void RequestScroll()
        {
            // Without a native element, or when the native element is not IInvalidate, nothing is
            // invalidated, though a model passed to the other overload is still stored.
            var native = this.GetNativeElement() as INativeScrollElement;
            (native as IInvalidate)?.Invalidate(InvalidationType.ScrollPosition);
        }

        public void RequestScroll(ScrollViewScrollModel model)
        {
            SuggestedScroll = model;
            this.RequestScroll();
        }

        public ScrollViewScrollModel SuggestedScroll { get; set; }
        /// <summary>
        /// Returns the pending model and clears it, so each suggestion is handed out once. Returns
        /// null when nothing is pending.
        /// </summary>
        public ScrollViewScrollModel GetThenClearSuggestedScroll()
        {
            var returnMe = SuggestedScroll;
            SuggestedScroll = null;
            return returnMe;
        }

        IElement IGetContentElement.GetContentElement()
        {
            return GetScrollContentElement();
        }

        /// <summary>
        /// These flags are read by ComputeDimension: when true, a scrolling axis takes the full
        /// available size instead of shrinking to the content.
        /// </summary>
        public bool HorizontalExpandToFillAvailableIfScrolling { get; set; } = true;
        public bool VerticalExpandToFillAvailableIfScrolling { get; set; } = true;

        public ScrollElement(IElement parent, ScrollDirection direction) : base(parent)
        {
            ScrollDirection = direction;
        }

        /// <summary>
        /// None is reported as HorizontalScroll.
        /// </summary>
        public override ElementType GetElementType()
        {
            switch (this.ScrollDirection)
            {
                case ScrollDirection.None:
                case ScrollDirection.Horizontal:
                    return ElementType.HorizontalScroll;
                case ScrollDirection.Vertical:
                    return ElementType.VerticalScroll;
                case ScrollDirection.Both:
                    return ElementType.BothScroll;
            }
            throw new BreakingException();
        }

        /// <summary>
        /// Returns an empty list; the content is exposed through GetScrollContentChildren instead.
        /// </summary>
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            return new List<IElement>();
        }

        public override void MeasureChildren(SizeF internalAvailable)
        {

            SizeF nativeSeenOnScreen = this.GetNativeScrollerPadding().LinearSize();
            var withoutNativeStuff = internalAvailable.Minus(nativeSeenOnScreen);
            var scrollDirection = ScrollDirection;
            const float infinity = float.MaxValue;
            // A scrolling axis is left unbounded so the content measures to its full length along
            // it. Non-scrolling axes keep the available size minus the scroller padding.
            if (scrollDirection.HasHorizontal()) withoutNativeStuff.Width = infinity;
            if (scrollDirection.HasVertical()) withoutNativeStuff.Height = infinity;
            var scrollContentElement = this.GetScrollContentElement();
            scrollContentElement.Measure(withoutNativeStuff);
        }

        /// <summary>
        /// Zero thickness when GetScrollableNativeElement(false) returns null.
        /// </summary>
        public ThicknessF GetNativeScrollerPadding()
        {
            var nativeElement = this.GetScrollableNativeElement(false);
            var returnMe = nativeElement == null ? ThicknessF.Zero : nativeElement.GetScrollerPadding(false);
            return returnMe;
        }

        /// <summary>
        /// Example with scrolling on, passedIn 300, and content plus scroller 500: the result is
        /// 300 whether or not expanding. With content plus scroller 200, expanding gives 300 and
        /// not expanding gives Min = 200. Without scrolling, content plus scroller is always used,
        /// even when it exceeds passedIn.
        /// </summary>
        private float ComputeDimension(bool scrolling, bool usePassedInIfScrolling,
        float passedIn, float contentPlusScroller)
        {
            float dimension;
            if (scrolling && usePassedInIfScrolling)
            {
                dimension = passedIn;
            }
            else if (scrolling)
            {
                dimension = FloatAdditions.Min(passedIn, contentPlusScroller);
            }
            else
            {
                dimension = contentPlusScroller;
            }
            return dimension;
        }

        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            SizeF selfInternal = base.DoUnadjustedMeasureSelfAfterMeasuringChildren(internalAvailable);
            SizeF contentMeasured = this.GetScrollContentElement().Measured;
            var scrollDirection = ScrollDirection;
            var nativePadding = GetNativeScrollerPadding().LinearSize();
            float selfWidth = ComputeDimension(scrollDirection.HasHorizontal(), HorizontalExpandToFillAvailableIfScrolling,
            selfInternal.Width, contentMeasured.Width + nativePadding.Width);
            float selfHeight = ComputeDimension(scrollDirection.HasVertical(), VerticalExpandToFillAvailableIfScrolling,
            selfInternal.Height, contentMeasured.Height + nativePadding.Height);
            return new SizeF(selfWidth, selfHeight);
        }

        /// <summary>
        /// The content is arranged at the origin of this element.
        /// </summary>
        public void ArrangeContent(SizeF mySize)
        {
            SizeF withoutNative = mySize.Minus(GetNativeScrollerPadding().LinearSize());
            IScrollContentElement content = GetScrollContentElement();
            SizeF measured = content.Measured;
            // Using the measured size lets the content extend past the visible area along a
            // scrolling axis, while it still fills that area when it is smaller.
            SizeF sizeToUse = withoutNative.Union(measured);
            RectangleF toArrange = sizeToUse.ToRectangleF();
            content.Arrange(toArrange);
        }

        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            ArrangeContent(assigned);
        }

        /// <summary>
        /// PostArrangeAction runs, if set, only after base arranging has finished.
        /// </summary>
        public override void Arrange(RectangleF assigned)
        {
            base.Arrange(assigned);
            var postArrange = PostArrangeAction;
            postArrange?.Invoke();
        }

        public override IEnumerable<IElement> GetScrollContentChildren()
        {
            IElement content = GetScrollContentElement();
            return new List<IElement>() { content };
        }

    }
}
