/*
 * Builds an AndroidWebView for an element in the parent's context. Unlike the list and toggle
 * factories, this delegate does not add the view to the parent itself.
 */
using System;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Zenmerio.Droid.ViewFactories
{
    public class AndroidWebViewFactory : NativePlainViewFactory<AView, AViewGroup, AndroidWebView>
    {
        public AndroidWebViewFactory()
        {
        }


        public override Func<IElement, AViewGroup, AndroidWebView> GetConstructor()
        {
            return (e, parent) => new AndroidWebView(parent.Context, e);
        }
    }
}
