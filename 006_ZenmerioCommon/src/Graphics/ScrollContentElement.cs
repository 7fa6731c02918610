/*
 * Content that sits inside a ScrollElement. It grows to at least its scroll parent's visible area
 * and reports whether it overflows that area. The direction and visible size come from a
 * ScrollElement parent when there is one; otherwise they come from values set on this element.
 * AdjustBounds unions the visible size into both dimensions. The Measured getter raises only the
 * scrolling dimensions to that size. IsScrolling compares the arranged size with the visible size,
 * allowing half a unit of tolerance.
 */
#region
using Zenmerio.Common.Debugging;
using System.Drawing;
using Zenmerio.Common.Graphics.ListView;
#endregion
namespace Zenmerio.Common.Graphics
{
    public class ScrollContentElement : BorderedElement, IScrollContentElement
    {


        public override void Invalidate(InvalidationType type = InvalidationType.FrameBackgroundDraw)
        {
            base.Invalidate(type);
        }


        public ScrollElement GetParentScrollElement()
        {
            var parent = GetParent();
            return parent as ScrollElement;
        }

        /// <summary>
        /// With useArrangedIfAvailable set, the parent's arranged size is used once both its width
        /// and height are positive. Otherwise, including before the parent is arranged, its
        /// measured size is used. In both cases the native scroller padding is subtracted.
        /// </summary>
        public SizeF GetParentSizeForIsScrolling(bool useArrangedIfAvailable)
        {

            // Without a ScrollElement parent this returns the size set through
            // ParentSizeForIsScrolling (empty unless set), and the size rules below then add nothing.
            var parent = this.GetParentScrollElement();
            if (parent == null)
            {
                return _ParentSizeForIsScrolling;
            }

            var arrangedSize = parent.ArrangedSizeWithScrollersSubtracted();
            var returnMe = useArrangedIfAvailable && arrangedSize.Width > 0 && arrangedSize.Height > 0 ? arrangedSize : parent.MeasuredSizeWithScrollersSubtracted();
            return returnMe;
        }




        public ScrollDirection GetParentScrollDirection()
        {
            var parent = this.GetParentScrollElement();
            if (parent == null) return _ParentScrollDirection;
            return parent.ScrollDirection;
        }

        private ScrollDirection _ParentScrollDirection = ScrollDirection.None;
        /// <summary>
        /// The parent ScrollElement's direction; a value set here answers only while no
        /// ScrollElement parent does.
        /// </summary>
        public ScrollDirection ParentScrollDirection
        {
            get { return this.GetParentScrollDirection(); }
            set { _ParentScrollDirection = value; }
        }

        private SizeF _ParentSizeForIsScrolling = SizeF.Empty;
        /// <summary>
        /// The parent ScrollElement's visible size; a value set here answers only while no
        /// ScrollElement parent does.
        /// </summary>
        public SizeF ParentSizeForIsScrolling
        {
            get { return this.GetParentSizeForIsScrolling(true); }
            set { _ParentSizeForIsScrolling = value; }
        }
        /// <summary>
        /// The 0.5 margin absorbs rounding. Example: with a vertical parent whose visible height is
        /// 400, an arranged height of 400.4 is not scrolling but 400.6 is. A None direction never
        /// scrolls, whatever the sizes.
        /// </summary>
        public bool IsScrolling()
        {
            ScrollDirection scrollDirection = this.GetParentScrollDirection();
            SizeF scrollParentSize = this.GetParentSizeForIsScrolling(true);
            switch (scrollDirection)
            {
                case ScrollDirection.None: return false;
                case ScrollDirection.Horizontal:
                    return this.Arranged.Width > scrollParentSize.Width + 0.5;
                case ScrollDirection.Vertical:
                    return this.Arranged.Height > scrollParentSize.Height + 0.5;

                case ScrollDirection.Both:
                    return this.Arranged.Width > scrollParentSize.Width + 0.5 || this.Arranged.Height > scrollParentSize.Height + 0.5;

                // Only a value outside the four named directions reaches this throw.
                default: throw new BreakingException();
            }
        }



        public ScrollContentElement(IElement parent) : base(parent)
        {

        }

        public ScrollContentElement(IElement parent, ScrollContentElement other) : base(other)
        {

        }


        /// <summary>
        /// Unions the base adjustment with the parent's visible size in both dimensions, whatever
        /// the scroll direction. The Measured getter, by contrast, widens only along scrolling
        /// directions.
        /// </summary>
        protected override SizeF AdjustBounds(LinearMeasure w, LinearMeasure h)
        {
            var adjustedSelf = base.AdjustBounds(w, h);
            SizeF parentSizeForIsScrolling = this.GetParentSizeForIsScrolling(true);
            var returnMe = adjustedSelf.Union(parentSizeForIsScrolling);
            return returnMe;
        }


        /// <summary>
        /// The getter widens only the scrolling dimensions. Example: a vertical parent with visible
        /// size 300x500 and a base measured size of 250x200 gives 250 wide, and Max(200, 500) = 500
        /// high. The setter stores the base value unchanged, so reading back can return a larger
        /// size than was set.
        /// </summary>
        public override SizeF Measured
        {
            get
            {
                var baseMeasured = base.Measured;
                var width = baseMeasured.Width;
                var parentSizeForIsScrollingForWidth = this.GetParentSizeForIsScrolling(true).Width;
                var parentSizeForIsScrollingForHeight = this.GetParentSizeForIsScrolling(true).Height;
                var pickedWidth = FloatAdditions.Max(width, parentSizeForIsScrollingForWidth);
                var height = baseMeasured.Height;
                var pickedHeight = FloatAdditions.Max(height, parentSizeForIsScrollingForHeight);
                var scrollDirection = this.GetParentScrollDirection();
                var measuredCopy = baseMeasured;
                switch (scrollDirection)
                {
                    case ScrollDirection.Horizontal:
                        measuredCopy.Width = pickedWidth;
                        break;
                    case ScrollDirection.Vertical:
                        measuredCopy.Height = pickedHeight;
                        break;
                    case ScrollDirection.Both:
                        measuredCopy.Width = pickedWidth;
                        measuredCopy.Height = pickedHeight;
                        break;
                    // The default sits before the None case, but it is reached only by values
                    // outside the enum.
                    default: throw new BreakingException();
                    case ScrollDirection.None:
                        return measuredCopy;
                }
                return measuredCopy;
            }
            set
            {
                base.Measured = value;
            }
        }
    }
}
