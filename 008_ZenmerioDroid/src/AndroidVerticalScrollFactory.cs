/*
 * Builds the vertical scroll container for a ScrollElement. The constructor delegate passes the
 * element and its parent ViewGroup to AndroidVerticalScrollView.GetOrCreate and returns the
 * result.
 */
using System;
using Android.Views;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Droid
{
    public class AndroidVerticalScrollFactory : NativeViewFactory<Android.Views.View, Android.Views.ViewGroup, ScrollElement, AndroidVerticalScrollView>
    {
        public AndroidVerticalScrollFactory() : base()
        {
        }
        public override Func<ScrollElement, ViewGroup, AndroidVerticalScrollView> GetConstructor()
        {
            return (e, parent) =>
            {
                var result = AndroidVerticalScrollView.GetOrCreate(parent, e);
                return result;
            };
        }
    }
}
