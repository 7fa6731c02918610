/*
 * A gesture recognizer that never recognizes anything. It always reports the Waiting state and the
 * point (0,0), ignores cancellation, and returns false from every touch event.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Gestures
{
    public class NoOpGestureRecognizer: IGestureRecognizer
    {


        #region ITouchHandler implementation

        public PointF GetInitialTouchLocation()
        {
            return new PointF(0.0f,0.0f);
        }
        public PointF GetRecentLocation()
        {
            return new PointF(0.0f,0.0f);
        }


        public GestureRecognizerState GetState()
        {
            return GestureRecognizerState.Waiting;
        }

        /// <summary>
        /// Returning false tells the caller that this recognizer did not handle the touch.
        /// </summary>
        public bool TouchesBegan (List<PointF> locationsOfSortedTouches)
        {
            return false;
        }

        public void TouchesCancelled (List<PointF> locationsOfSortedTouches)
        {

        }

        public bool TouchesEnded (List<PointF> locationsOfSortedTouches)
        {
            return false;
        }

        public bool TouchesMoved (List<PointF> locationsOfSortedTouches)
        {
            return false;
        }

        public NoOpGestureRecognizer ()
        {
        }

        #endregion
    }
}
