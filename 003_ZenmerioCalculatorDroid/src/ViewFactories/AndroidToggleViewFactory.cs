/*
 * Gives the base plain-view factory a delegate that turns an element into an Android check box
 * inside a parent view group.
 */
using Android.Views;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Android.Widget;
using Android.OS;
using Android.Content;
using System;

namespace Zenmerio.Calculator.Droid.ViewFactories
{
    class AndroidToggleViewFactory :
        NativePlainViewFactory<View, ViewGroup, AndroidCheckBox>
    {

        public AndroidToggleViewFactory()
            : base()
        {

        }

        public override Func<IElement, ViewGroup, AndroidCheckBox> GetConstructor()
        {
            return (e, parent) =>
            {
                var result =
                    AndroidCheckBox.GetOrCreate(parent, e);
                // The check box is attached to the parent here, so the caller gets a view already
                // placed in the hierarchy.
                parent.AddView(result);
                return result;
            };
        }
    }
}
