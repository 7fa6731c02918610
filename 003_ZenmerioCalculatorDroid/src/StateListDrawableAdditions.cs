/*
 * Builds a state list drawable showing one solid color for selected, activated or checked views
 * and another for merely enabled ones.
 */
using System;
using System.Drawing;

using Android.Graphics;
using Android.Graphics.Drawables;
using Splat;

namespace Zenmerio.Calculator.Droid {
    public static class StateListDrawableAdditions {
        public static StateListDrawable SelectionDrawable(System.Drawing.Color bg, System.Drawing.Color selectedBG)
        {

            StateListDrawable states = new StateListDrawable();
            Android.Graphics.Color nativeBg = bg.ToNative();
            Android.Graphics.Color nativeSelectedBG = selectedBG.ToNative();

            Android.Graphics.Drawables.ColorDrawable bgdrawable = new Android.Graphics.Drawables.ColorDrawable(nativeBg);
            Android.Graphics.Drawables.ColorDrawable selectedBGdrawable = new Android.Graphics.Drawables.ColorDrawable(nativeSelectedBG);
            // The first matching set wins, so these precede the enabled entry: an enabled, checked
            // view skips selected and activated, matches checked and takes selectedBG.
            states.AddState(new int[] { global::Android.Resource.Attribute.StateSelected }, selectedBGdrawable);
            states.AddState(new int[] { global::Android.Resource.Attribute.StateActivated }, selectedBGdrawable);
            states.AddState(new int[] { global::Android.Resource.Attribute.StateChecked }, selectedBGdrawable);
            // A disabled view with none of the states above matches no entry.
            states.AddState(new int[] { global::Android.Resource.Attribute.StateEnabled }, bgdrawable);
            return states;
        }

    }
}
