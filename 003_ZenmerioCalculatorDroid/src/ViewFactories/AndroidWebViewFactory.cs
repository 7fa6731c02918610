/*
 * Supplies the delegate that builds an AndroidWebView for an element. The delegate passes the
 * parent group and the element, read as IHTML, to AndroidWebView.GetOrCreate.
 */
using System;
using Android.Widget;
using Android.Content;
using Android.Text;
using Android.Views;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Droid.ViewFactories
{
    public class AndroidWebViewFactory : NativePlainViewFactory<View, ViewGroup, AndroidWebView>
    {
        /// <summary>
        /// Being static, this one cached delegate is shared by every factory instance.
        /// </summary>
        static Func<IElement, ViewGroup, AndroidWebView> constructor;

        public AndroidWebViewFactory()
        {
        }

        public override Func<IElement, ViewGroup, AndroidWebView> GetConstructor()
        {
            // The first call stores the lambda and every later call returns that same delegate
            // object.
            return constructor = constructor ?? ((e, parent) =>
            {
                // Elements that do not implement IHTML arrive here as null.
                var ret = AndroidWebView.GetOrCreate(parent, e as IHTML);

                return ret;
            });
        }
    }
}
