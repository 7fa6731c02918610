/*
 * A bare View whose layout override runs the base layout and then reads its measured width and
 * height.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Droid.Debugging {
    public class DebugView : View
    {
        public DebugView (Context ctx) : base(ctx) {

        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);
            // These are read after base.OnLayout, once measuring has set them.
            var width = this.MeasuredWidth;
            var height = this.MeasuredHeight;
        }
    }
}
