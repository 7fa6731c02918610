/*
 * Base for scroll containers that wrap one content element. It measures the content with the
 * scrolling axes made effectively unbounded and arranges it from the origin at its measured size.
 * It sizes itself to the available width and the content's height. Scroll requests go to the
 * native element when it is scrollable. An optional target is kept in SuggestedScroll and read
 * once through GetThenClearSuggestedScroll. An optional callback runs after each Arrange.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Gestures;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using Zenmerio.Common.SystemKeyboard;

using static Zenmerio.Common.Debugging.CommonDebug;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public abstract class ScrollElement :
        Element,
        IPostArrangeAction,
        IScrollableElement
    {
        public ScrollElement(ScrollDirection direction)
        {
            ScrollDirection = direction;
        }

        #region public abstract IElement GetContentElement()
        public abstract IElement GetContentElement();
        #endregion public abstract IElement GetContentElement()

        #region private ScrollDirection ScrollDirection
        /// <summary>
        /// Set only by the constructor; it decides both the element type reported and which axes
        /// are unbounded when measuring.
        /// </summary>
        public ScrollDirection ScrollDirection { get; private set; }
        #endregion private ScrollDirection ScrollDirection

        #region public Action PostArrangeAction
        public Action PostArrangeAction { get; set; }
        #endregion public Action PostArrangeAction

        #region public void RequestScroll()
        /// <summary>
        /// Does nothing when there is no native element implementing IScrollableNativeElement,
        /// although a target stored by the overload below stays in SuggestedScroll.
        /// </summary>
        public void RequestScroll()
        {
            var nativeElement = GetNativeElement();
            if (nativeElement is IScrollableNativeElement iScrollable)
            {
                iScrollable.ModelRequestsScroll();
            }
        }
        #endregion public void RequestScroll()

        #region public void RequestScroll(ScrollViewScrollModel model)
        public void RequestScroll(ScrollViewScrollModel model)
        {
            // The model is stored before the native request so it is already in place when the
            // native element is asked to scroll.
            SuggestedScroll = model;
            RequestScroll();
        }

        #endregion public void RequestScroll(ScrollViewScrollModel model)

        #region public ScrollViewScrollModel SuggestedScroll
        public ScrollViewScrollModel SuggestedScroll { get; set; }
        /// <summary>
        /// Returns the pending target and clears it, so each suggested scroll is handed out at most
        /// once.
        /// </summary>
        public ScrollViewScrollModel GetThenClearSuggestedScroll()
        {
            var answer = SuggestedScroll;
            SuggestedScroll = null;
            return answer;
        }
        #endregion public ScrollViewScrollModel SuggestedScroll

        public override ElementType GetElementType()
        {
            // A non-scrolling element reports the horizontal scroll type.
            switch (this.ScrollDirection)
            {
                case ScrollDirection.None:
                case ScrollDirection.Horizontal:
                    return ElementType.HorizontalScroll;
                case ScrollDirection.Vertical:
                    return ElementType.VerticalScroll;
                case ScrollDirection.Both:
                    return ElementType.BothScroll;
                default:
                    throw new NotImplementedException();
            }
        }

        #region public SizeF ContentSize
        public SizeF ContentSize { get; set; }
        #endregion public SizeF ContentSize

        /// <summary>
        /// Returns an empty list; the content is reached through GetContentElement and
        /// GetScrollContentChildren instead.
        /// </summary>
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            return new List<IElement>();
        }

        public override void MeasureChildren(SizeF available)
        {
            var availableForScroll = available;
            var direction = this.ScrollDirection;
            // float.MaxValue stands for unlimited space on each scrolling axis, so the content
            // measures to its natural extent there, while fixed axes keep the available size.
            var infinity = float.MaxValue;
            switch (direction)
            {
                case ScrollDirection.None:
                    break;
                case ScrollDirection.Horizontal:
                    availableForScroll.Width = infinity;
                    break;
                case ScrollDirection.Vertical:
                    availableForScroll.Height = infinity;
                    break;
                case ScrollDirection.Both:
                    availableForScroll.Width = infinity;
                    availableForScroll.Height = infinity;
                    break;
                default:
                    // An unrecognised direction hits a debug breakpoint and then measures with the
                    // available size unchanged.
                    CommonDebug.UnexpectedInputBreakpoint();
                    break;
            }
            var content = GetContentElement();
            (content as ILayout).Measure(availableForScroll);
        }

        /// <summary>
        /// Width comes from the available space and height from the content's measured height: with
        /// 320 wide available and content measured at 320x900 the request is 320x900.
        /// </summary>
        public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            var content = GetContentElement();
            var contentSize = content.Measured;
            var height = contentSize.Height;
            var width = internalAvailable.Width;
            SizeL requestedSize = new SizeL(width, height);
            return requestedSize;
        }

        public void ArrangeContent()
        {
            var content = GetContentElement();
            var contentSize = content.Measured;

            // The content is placed at the origin with its full measured size, which can be larger
            // than the scroll element itself; no scroll offset is applied here.
            var contentRect = new RectangleF(0, 0, contentSize.Width, contentSize.Height);
            (content as ILayout).Arrange(contentRect);

        }

        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            ArrangeContent();
        }

        /// <summary>
        /// The callback runs only after the base arrange completes, so it sees the final geometry;
        /// a null action is skipped.
        /// </summary>
        public override void Arrange(RectangleF assigned)
        {
            base.Arrange(assigned);
            var action = PostArrangeAction;
            action?.Invoke();
        }

        public override IEnumerable<IElement> GetScrollContentChildren()
        {
            var contentElement = GetContentElement();
            var children = new List<IElement>() { contentElement };
            return children;
        }

        /// <summary>
        /// The content's caches are cleared explicitly after the base clear.
        /// </summary>
        public override void ClearAllCaches()
        {
            base.ClearAllCaches();
            var contentElement = GetContentElement();
            contentElement.ClearAllCaches();
        }
    }
}
