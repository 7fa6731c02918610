/*
 * Gives the native view factory base a delegate that maps a scroll element and its parent view
 * group to an AndroidVerticalScrollView obtained from GetOrCreate.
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
    public class AndroidVerticalScrollFactory : Common.Graphics.Native.NativeViewFactory<View, ViewGroup, ScrollElement, AndroidVerticalScrollView>
    {
        public override Func<ScrollElement, ViewGroup, AndroidVerticalScrollView> GetConstructor()
        {
            return (ScrollElement e, ViewGroup parent) =>
            {
				var a = AndroidVerticalScrollView.GetOrCreate(parent, e);
                return a;
            };
        }
    }

}
