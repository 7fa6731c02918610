/*
 * Provides the fragment that hosts the debug screen. It inflates a DebugFrameLayout into a freshly
 * emptied container, keeps the fragment instance across configuration changes, and hands a forced
 * garbage collection to At.Do once its view is torn down.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Droid.Debugging
{
    public class DebugScreenContextFragment : Fragment
    {
        public DebugScreenContextFragment()
        {
        }

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnActivityCreated(Android.OS.Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // Setting this after the base call keeps the same fragment object alive when the
            // activity is recreated, for example on rotation.
            RetainInstance = true;
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // Any views already in the host container are dropped, so the debug layout is its only
            // content.
            container.RemoveAllViews();

            // Passing false leaves attaching the view to the fragment machinery; the cast throws
            // if the layout's root is not a DebugFrameLayout.
            var ret = (DebugFrameLayout)inflater.Inflate(Resource.Layout.debug_fragment_layout, container, false);

            return ret;

        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // At.Do receives a GC.Collect callback together with a one-second span.
            At.Do(() => {

                GC.Collect();

            }, TimeSpan.FromSeconds(1));
        }
    }
}
