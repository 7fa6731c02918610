/*
 * Lays out a vertical stack at full internal width: an optional top bar at the top, an optional
 * bottom bar at the bottom, and the content filling the height between them. Measuring gives each
 * bar the whole available size and the content what remains. Arranging reuses those stored bar
 * heights through TopBarFrame, BottomBarFrame and ContentFrame, so MeasureChildren must run before
 * UnadjustedArrangeChildren. ReLayout instead re-measures the bars against the new size and relays
 * each child in place. GetOrCreate lets one instance be reused for new bars and content.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public class BarAndScreenContentWrapperElement : BorderedElement, IGetSetContentElement
    {
        IElement _Content;
        private IBarElement _TopBar { get; set; }
        /// <summary>
        /// Reparents only when a different bar is assigned, so assigning the same bar again leaves
        /// its parent link untouched.
        /// </summary>
        public IBarElement TopBar { get { return _TopBar; } set { if (_TopBar != value) { _TopBar = value; value.SetParent(this); } } }

        public override void Invalidate(InvalidationType type = InvalidationType.FrameBackgroundDraw)
        {
            base.Invalidate(type);
        }

        private IBarElement _BottomBar { get; set; }
        /// <summary>
        /// Unlike TopBar and Content, this setter calls SetParent on every assignment, even when
        /// the same bar is assigned again.
        /// </summary>
        public IBarElement BottomBar { get { return _BottomBar; } set { _BottomBar = value; value.SetParent(this); } }
        public IElement Content { get { return _Content; } set { if (value != _Content) { _Content = value; value.SetParent(this); } } }

        public override void MeasureChildren(SizeF internalAvailable)
        {
            var topBar = TopBar;
            topBar?.Measure(internalAvailable);
            var bottomBar = BottomBar;
            bottomBar?.Measure(internalAvailable);
            // Bar heights come from the measuring just above, and the content gets the rest: 480
            // available, a 44 top bar and a 50 bottom bar leave 386.
            var topHeight = topBar.SafeMeasuredHeight(0);
            var bottomHeight = bottomBar.SafeMeasuredHeight(0);
            var contentHeight = internalAvailable.Height - topHeight - bottomHeight;
            var contentWidth = internalAvailable.Width;
            Content.Measure(new SizeF(contentWidth, contentHeight));
        }

        /// <summary>
        /// With nothing to recycle, builds a new instance. Otherwise it keeps the instance,
        /// reparents it only for a non-null parent and assigns all three slots, so the setters
        /// decide which children get reparented.
        /// </summary>
        public static BarAndScreenContentWrapperElement GetOrCreate(IElement parent, IBarElement topBar, IElement content, BarAndScreenContentWrapperElement recycleMe, IBarElement bottomBar = null)
        {
			if (recycleMe == null)
			{
				recycleMe = new BarAndScreenContentWrapperElement(parent, topBar, content, bottomBar);
			}
			else
			{
				if (parent != null)
				{
					recycleMe.SetParent(parent);
				}
				recycleMe.TopBar = topBar;
				recycleMe.Content = content;
				recycleMe.BottomBar = bottomBar;
			}
			return recycleMe;
		}

		public BarAndScreenContentWrapperElement(IElement parent, IBarElement bar, IElement content, IBarElement bottomBar) : base(parent)
		{
			TopBar = bar;
			Content = content;
			BottomBar = bottomBar;
		}

		public RectangleF TopBarFrame(SizeF internalSize, bool measureFirst)
		{
			var bar = TopBar;
			var width = internalSize.Width;
            if (measureFirst && bar != null)
            {
                bar.Measure(internalSize);
            }

            var barHeight = bar.SafeMeasuredHeight(0);
            return new RectangleF(0, 0, width, barHeight);
		}

		public RectangleF BottomBarFrame(SizeF internalSize, bool measureFirst)
		{
            var bar = BottomBar;
            if (bar == null)
            {
                // Without a bottom bar, a zero-size frame at the bottom edge lets ContentFrame run
                // down to the full height.
                return new RectangleF(0, internalSize.Height, 0, 0);
            }
            else
            {
                if (measureFirst)
                {
                    bar.Measure(internalSize);
                }
                var barHeight = bar.Measured.Height;
                return new RectangleF(0, internalSize.Height - barHeight, internalSize.Width, barHeight);
            }
		}

        public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
        {
            return base.DoUnadjustedMeasure(internalAvailable);
        }

        public override SizeF DoArrange(SizeF assigned)
        {
            return base.DoArrange(assigned);
        }

        /// <summary>
        /// Content starts below the top bar and stops at the bottom bar's height above the base:
        /// internal height 480, top 44 and bottom 50 give y 44 and height 386.
        /// </summary>
        public RectangleF ContentFrame(SizeF internalSize, RectangleF topBarFrame, RectangleF bottomBarFrame)
        {
            var bottomHeight = bottomBarFrame.Height;
            var endPos = internalSize.Height - bottomHeight;
            var topHeight = topBarFrame.Height;
            var width = internalSize.Width;
            var height = endPos - topHeight;
            var result = new RectangleF(0, topHeight, width, height);
            return result;
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var content = Content;
            var topBar = TopBar;
            var bottomBar = BottomBar;
            // measureFirst is false because MeasureChildren has already measured the bars, and
            // these frames rely on those stored heights.
            var topBarFrame = TopBarFrame(internalSize, false);
            var bottomBarFrame = BottomBarFrame(internalSize, false);
            var contentFrame = ContentFrame(internalSize, topBarFrame, bottomBarFrame);
            topBar?.Arrange(topBarFrame);
            bottomBar?.Arrange(bottomBarFrame);
            content?.Arrange(contentFrame);
        }

        /// <summary>
        /// Yields the three slots as they stand, top to bottom, so an absent bar yields null.
        /// </summary>
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            yield return TopBar;
            yield return Content;
            yield return BottomBar;
        }

        /// <summary>
        /// Only the content, not the bars, receives the display size here.
        /// </summary>
        public override void SetDisplayMode(SizeF size)
        {
            base.SetDisplayMode(size);
            var content = Content;
            if (content != null)
            {
                content.SetDisplayMode(size);
            }
        }

        public IElement GetContentElement()
        {
            return Content;
        }

        public void SetContentElement(IElement value)
        {
            Content = value;
        }

        public override void ReLayout(RectangleF newArranged, bool setDisplayMode, InvalidationType invalidate, PointF externalDXY = new PointF())
        {
            // The old location is read before Arranged is overwritten at the end, and the
            // resulting delta is passed to each child as its externalDXY.
            var old = Arranged;
            var change = newArranged.Location.Minus(old.Location);
            // Frames are computed inside the padding, and the bars are re-measured because the
            // size has changed.
            var size = newArranged.Size.Minus(GetPadding().LinearSize());
            var topBarFrame = TopBarFrame(size, true);
            var bottomBarFrame = BottomBarFrame(size, true);
            var contentFrame = ContentFrame(size, topBarFrame, bottomBarFrame);
            Measured = newArranged.Size;
            // Children relayout without invalidating, and the whole tree is invalidated once
            // afterwards with the requested type.
            Content?.ReLayout(contentFrame, setDisplayMode, InvalidationType.None, change);
            TopBar?.ReLayout(topBarFrame, setDisplayMode, InvalidationType.None, change);
            BottomBar?.ReLayout(bottomBarFrame, setDisplayMode, InvalidationType.None, change);
            Arranged = newArranged;
            this.InvalidateAllTree(invalidate);
        }
    }
}
