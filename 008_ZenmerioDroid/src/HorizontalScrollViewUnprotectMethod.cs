/*
 * A HorizontalScrollView whose ComputeDX exposes the protected
 * ComputeScrollDeltaToGetChildRectOnScreen, returning the horizontal delta needed to bring a rect
 * on screen.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Zenmerio.Droid
{
    public class HorizontalScrollViewUnprotectMethod : HorizontalScrollView
    {
        public HorizontalScrollViewUnprotectMethod(Context context) : base(context)
        {
        }

        public int ComputeDX(Android.Graphics.Rect rect)
        {
            var dx = ComputeScrollDeltaToGetChildRectOnScreen(rect);
            return dx;
        }
    }
}
