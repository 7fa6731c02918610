/*
 * Supplies the delegate that builds the basic native container for an element. Given an element
 * and a parent ViewGroup, the delegate returns whatever AndroidLayout.GetOrCreate yields for that
 * pair.
 */
using System;
using Android.Views;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.Core.Graphics.Native;
using AView = Android.Views.View;
using Zenmerio.Calculator.Droid;

namespace Zenmerio.Droid
{
    /// <summary>
    /// WNViewFactory for the most basic UIView.
    /// </summary>
    class AndroidPlainViewFactory : NativePlainViewFactory<AView, ViewGroup, AndroidLayout>
    {
        public AndroidPlainViewFactory()
        {
        }


        public override Func<IElement, ViewGroup, AndroidLayout> GetConstructor()
        {
            return (e, parent) => AndroidLayout.GetOrCreate(parent, e);
        }
    }
}
