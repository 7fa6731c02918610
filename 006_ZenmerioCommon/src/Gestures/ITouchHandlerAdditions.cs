/*
 * Extension overloads let a caller report a single touch point: each wraps the point in a
 * one-element list and passes it to the handler's list-based method of the same name. Began, Moved
 * and Ended return whatever the handler returns; Cancelled returns nothing.
 */
using System.Collections.Generic;
using System.Drawing;


namespace Zenmerio.Common.Gestures
{
    public static class ITouchHandlerAdditions
    {
        public static bool TouchesBegan(this ITouchHandler handler, PointF location)
        {
            // The new list holds only this point, so list-based handlers that branch on Count see
            // exactly one touch.
            var array = new List<PointF>() { location};
            var didHandle = handler.TouchesBegan(array);
            return didHandle;
        }

        public static bool TouchesMoved(this ITouchHandler handler, PointF location)
        {
            var array = new List<PointF>() { location};
            var didHandle = handler.TouchesMoved(array);
            return didHandle;
        }

        public static bool TouchesEnded(this ITouchHandler handler, PointF location)
        {
            var array = new List<PointF>() { location};
            var didHandle = handler.TouchesEnded(array);
            return didHandle;
        }

        public static void TouchesCancelled(this ITouchHandler handler, PointF location)
        {
            var array = new List<PointF>() { location};
            handler.TouchesCancelled(array);
        }
    }
}
