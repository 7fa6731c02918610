/*
 * A bordered element placed inside a scroll element. It keeps the parent's visible size and
 * compares that with its own arranged size to say whether scrolling is needed. The parent size
 * starts as NaN in both dimensions until the enclosing scroll element sets it through the
 * extension helpers. Along the scrolling axes its reported measure is extended toward the parent
 * size, and its bounds are combined with the parent size. A short content element can therefore
 * still cover the viewport.
 */
using System;
using System.Drawing;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Gestures;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public class ScrollContentElement :
        BorderedElement,
        IGetNativeScrollOffset,
        IScrollContentElement
    {
        public ScrollContentElement(ScrollDirection parentScrollDirection)
        {
            ParentScrollDirection = parentScrollDirection;
            // NaN marks the parent size as not yet known; any greater-than comparison against NaN
            // is false, so IsScrolling reports false until a real size is set.
            ParentSizeForIsScrolling = new SizeF(float.NaN, float.NaN);
        }

        #region public ScrollDirection ParentScrollDirection
        public ScrollDirection ParentScrollDirection { get; set; }
        #endregion public ScrollDirection ParentScrollDirection

        #region public SizeF ParentSizeForIsScrolling
        public SizeF ParentSizeForIsScrolling { get; set; }
        #endregion public SizeF ParentSizeForIsScrolling

        /// <summary>
        /// Holds the result most recently computed by IsScrolling.
        /// </summary>
        private bool _IsScrolling;

        /// <summary>
        /// Recomputes on every call from the arranged size, so the answer is only meaningful after
        /// Arrange has run and the parent size has been set.
        /// </summary>
        public bool IsScrolling()
        {
            switch (ParentScrollDirection)
            {
                case ScrollDirection.None:
                    _IsScrolling = false;
                    break;
                case ScrollDirection.Horizontal:
                    {
                        var width = this.Arranged.Width;
                        var parentWidth = ParentSizeForIsScrolling.Width;
                        // The half-unit tolerance keeps rounding noise from counting as overflow:
                        // with a parent width of 300, content 300.4 wide does not scroll but 300.6
                        // does.
                        _IsScrolling = (width > (parentWidth + 0.5));
                        break;
                    }
                case ScrollDirection.Vertical:
                    {
                        var height = this.Arranged.Height;
                        var parentHeight = ParentSizeForIsScrolling.Height;
                        _IsScrolling = (height > (parentHeight + 0.5));
                        break;
                    }
                case ScrollDirection.Both:
                    {
                        var width = this.Arranged.Width;
                        var parentWidth = ParentSizeForIsScrolling.Width;
                        var height = this.Arranged.Height;
                        var parentHeight = ParentSizeForIsScrolling.Height;
                        // Both directions scroll when either dimension overflows its parent.
                        _IsScrolling = (width > (parentWidth + 0.5)) || (height > (parentHeight + 0.5));
                        break;
                    }
                default:
                    // An unrecognised direction throws rather than guessing an answer.
                    throw new NotImplementedException();
            }
            return _IsScrolling;
        }

        /// <summary>
        /// The size from the base bounds adjustment is combined with the parent size through Union,
        /// so the bounds take the viewport into account as well as the requested dimensions.
        /// </summary>
        protected override SizeF AdjustBounds(LinearMeasure w, LinearMeasure h)
        {
            var requestedDimensions = base.AdjustBounds(w, h);
            var parentDimensions = ParentSizeForIsScrolling;
            var union = requestedDimensions.Union(parentDimensions);
            return union;
        }

        public override SizeF Measured
        {
            get
            {
                // Only the scrolling axes are replaced, using FloatAdditions.Max of the measured
                // and parent values; a non-scrolling axis keeps its measured value, and None
                // returns the base measure untouched.
                var measuredSize = base.Measured;
                var measuredWidth = measuredSize.Width;
                var parentWidth = ParentSizeForIsScrolling.Width;
                var parentHeight = ParentSizeForIsScrolling.Height;
                var extendedWidth = FloatAdditions.Max(new[] { measuredWidth, parentWidth });
                var measuredHeight = measuredSize.Height;
                var extendedHeight = FloatAdditions.Max(new[] { measuredHeight, parentHeight });
                var adjustedMeasure = measuredSize;
                switch (ParentScrollDirection)
                {
                    case ScrollDirection.None:
                        break;
                    case ScrollDirection.Horizontal:
                        adjustedMeasure.Width = extendedWidth;
                        break;
                    case ScrollDirection.Vertical:
                        adjustedMeasure.Height = extendedHeight;
                        break;
                    case ScrollDirection.Both:
                        adjustedMeasure.Width = extendedWidth;
                        adjustedMeasure.Height = extendedHeight;
                        break;
                    default:
                        throw new NotImplementedException();
                }
                return adjustedMeasure;
            }
            set
            {
                // The setter stores the raw value, and the extension applies only on read, so
                // reading Measured back can give a different size than was written.
                base.Measured = value;
            }
        }
    }
}
