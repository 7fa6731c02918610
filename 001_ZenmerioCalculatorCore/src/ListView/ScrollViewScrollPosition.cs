/*
 * A scroll view target given as a rectangle to bring into view; it is ready to scroll only when
 * each of its four values lies in a plausible range.
 */
using System.Drawing;

namespace Zenmerio.Calculator.Core.ListView
{
    public class ScrollViewScrollPosition : IScrollViewScrollPosition
    {
        #region ScrollViewScrollPosition(RectangleF scrollToRect)
        public ScrollViewScrollPosition(RectangleF scrollToRect)
        {
            ScrollToRect = scrollToRect;
        }
        #endregion ScrollViewScrollPosition(RectangleF scrollToRect)

        #region public RectangleF ScrollToRect
        public RectangleF ScrollToRect { get; set; }
        public RectangleF GetScrollToRect()
        {
            var answer = ScrollToRect;
            return answer;
        }

        #endregion public RectangleF ScrollToRect

        #region private bool _CoordOK(float coord, bool negOK)
        /// <summary>
        /// Accepts values from -1000 (or from 0 when negatives are not allowed) up to but not
        /// including one million; NaN fails both comparisons and is rejected.
        /// </summary>
        private bool _CoordOK(float coord, bool negOK)
        {
            var buffer = negOK ? -1000 : 0;
            var answer = (coord >= buffer) && (coord < 1e6f);
            return answer;
        }
        #endregion private bool _CoordOK(float coord, bool negOK)

        #region public bool ReadyToScroll()
        public bool ReadyToScroll()
        {
            var scrollTo = GetScrollToRect();
            var x = scrollTo.X;
            var y = scrollTo.Y;
            var width = scrollTo.Width;
            var height = scrollTo.Height;
            // The origin may be slightly negative but the size may not: a rectangle at x -20 with
            // width 100 passes, while a width of -1 or an x of -1001 fails.
            var xOK = _CoordOK(x, true);
            var yOK = _CoordOK(y, true);
            var widthOK = _CoordOK(width, false);
            var heightOK = _CoordOK(height, false);
            var answer = xOK && yOK && widthOK && heightOK;
            return answer;
        }
        #endregion public bool ReadyToScroll()
    }
}
