/*
 * Turns the coordinates of one pointer in a touch event, chosen by its pointer index, into a
 * PointF.
 */
using System.Drawing;
using Android.Views;

namespace Zenmerio.Calculator.Droid
{
    public static class MotionEventAdditions
    {
        public static PointF GetPoint(this MotionEvent motion, int index)
        {
            var x = motion.GetX(index);
            var y = motion.GetY(index);
            var location = new PointF(x, y);

            return location;
        }
    }
}
