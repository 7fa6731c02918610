/*
 * Gives the native view factory base a delegate that maps a scroll element and its parent view
 * group to an AndroidHorizontalScrollView obtained from GetOrCreate.
 */
using System;
using System.Drawing;

using Android.Graphics;
using Android.Widget;
using Android.Views;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Droid
{
    public class AndroidHorizontalScrollFactory : Common.Graphics.Native.NativeViewFactory<View, ViewGroup, ScrollElement, AndroidHorizontalScrollView>
    {
        public override Func<ScrollElement, ViewGroup, AndroidHorizontalScrollView> GetConstructor()
        {
            // The returned delegate captures no state, so one instance can serve every element.
            return (ScrollElement e, ViewGroup parent) =>
            {
                var context = parent.Context;
				var a = AndroidHorizontalScrollView.GetOrCreate(parent, e);
                return a;
            };
        }
    }

}
