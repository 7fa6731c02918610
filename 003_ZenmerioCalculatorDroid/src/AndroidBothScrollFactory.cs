/*
 * Gives the native view factory base a delegate that maps a scroll element and its parent view
 * group to an AndroidBothScrollView obtained from GetOrCreate.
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
    public class AndroidBothScrollFactory : Zenmerio.Common.Graphics.Native.NativeViewFactory<View, ViewGroup, ScrollElement, AndroidBothScrollView>
    {
        public override Func<ScrollElement, ViewGroup, AndroidBothScrollView> GetConstructor()
        {
            return (ScrollElement e, ViewGroup parent) =>
            {
                var a = AndroidBothScrollView.GetOrCreate(parent, e);
                return a;
            };
        }
    }

}
