/*
 * Holds a fixed rectangle to scroll to and returns it whatever model is asked about. It allows
 * scrolling only when the rectangle's position and size fall inside fixed numeric bounds.
 */
using System.Drawing;





namespace Zenmerio.Common.Graphics.ListView {
    public class ScrollViewScrollPosition : IScrollViewScrollPosition {

        public ScrollViewScrollPosition(RectangleF scrollToRect) { 
            ScrollToRect = scrollToRect;
        }
    
        public RectangleF ScrollToRect {
            get; set; 
        }

        public RectangleF GetScrollToRect() {
            return ScrollToRect; 
        }

        /// <summary>
        /// The held rectangle, whatever the model.
        /// </summary>
        public RectangleF GetScrollToRectForModel(IScrollElement model) {
            return GetScrollToRect();
        }

        /// <summary>
        /// A coordinate passes when it is at least the lower bound (-1000 when negatives are
        /// allowed, otherwise 0) and below 1000000. NaN fails both comparisons.
        /// </summary>
        private bool _CoordOK(float coord, bool negOK) { 
            float low = negOK ? -1000 : 0f; 
            return (coord >= low) && (coord < 1000000); 
        } 

        /// <summary>
        /// Position may be slightly negative, but width and height must be non-negative. Example: a
        /// rectangle at (-10, 5) sized 100x0 is ready, while a width of -1 is not.
        /// </summary>
        public bool ReadyToScroll() {
            RectangleF r = GetScrollToRect();
            float x1 = r.X;
            float y1 = r.Y;
            float w1 = r.Width;
            float h1 = r.Height; 
            bool ok1 = _CoordOK(x1, true); 
            bool ok2 = _CoordOK(y1, true);
            bool ok3 = _CoordOK(w1, false);
            bool ok4 = _CoordOK(h1, false); 
            bool result = (ok1 && ok2 && ok3 && ok4);
            return result; 
        }
    }
}
