/*
 * Builds the toggle control for an element as an AndroidCheckBox. The delegate gets the check box
 * from AndroidCheckBox.GetOrCreate, adds it to the parent ViewGroup itself, and returns it.
 */
using System;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.Core.Graphics.Native;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;
using Zenmerio.Calculator.Droid;

namespace Zenmerio.Droid.ViewFactories
{
    class AndroidToggleViewFactory : NativePlainViewFactory<AView, AViewGroup, AndroidCheckBox>
    {
        public AndroidToggleViewFactory()
        {
        }


        public override Func<IElement, AViewGroup, AndroidCheckBox> GetConstructor()
        {
            return (e, parent) =>
            {
                var result = AndroidCheckBox.GetOrCreate(parent, e);
                parent.AddView(result);
                return result;
            };
        }
    }
}
