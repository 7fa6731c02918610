/*
 * Supplies Android versions of the shared view factories. The plain factory's constructor delegate
 * gets or creates an AndroidLayout for an element inside a parent ViewGroup, and the unimplemented
 * factory adds nothing to its generic base.
 */
using System;
using Android.Views;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Calculator.Droid
{
    class AndroidPlainViewFactory : NativePlainViewFactory<View, ViewGroup, AndroidLayout>
    {
        public AndroidPlainViewFactory() { }

        public override Func<IElement, ViewGroup, AndroidLayout> GetConstructor()
        {
            var result = new Func<IElement, ViewGroup, AndroidLayout>((e, parent) => AndroidLayout.GetOrCreate(parent, e));
            return result;
        }
    }

    public class UnimplementedAndroidViewFactory : UnimplementedNativeViewFactory<View, ViewGroup, IElement, AndroidLayout>
    {
        public UnimplementedAndroidViewFactory() { }
    }
}
