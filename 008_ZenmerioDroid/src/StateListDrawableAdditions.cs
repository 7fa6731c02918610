/*
 * Builds a list-row background that shows one colour when selected, activated or checked and
 * another when only enabled.
 */
using System;

using Splat;

using Drawable = Android.Graphics.Drawables.Drawable;
using StateListDrawable = Android.Graphics.Drawables.StateListDrawable;
using DrawableContainer = Android.Graphics.Drawables.DrawableContainer;
using ColorDrawable = Android.Graphics.Drawables.ColorDrawable;
using Android.Graphics.Drawables;

namespace Zenmerio.Droid
	{
	public static class StateListDrawableAdditions
		{
		public static StateListDrawable SelectionDrawable(this System.Drawing.Color bg, System.Drawing.Color selectedBG)
        {
			var d = new StateListDrawable();
			// Both colours are converted to Android colours and wrapped in ColorDrawables, one per
			// state group.
			var bgAndroid = bg.ToNative();
			var bgSelectedAndroid = selectedBG.ToNative();
			var bgEnabled = new ColorDrawable(bgAndroid);
			var bgSelected = new ColorDrawable(bgSelectedAndroid);

			// The first matching state wins, so the selected states come before the plain enabled one.
			d.AddState(new int[] { Android.Resource.Attribute.StateSelected }, bgSelected);
			d.AddState(new int[] { Android.Resource.Attribute.StateActivated }, bgSelected);
			d.AddState(new int[] { Android.Resource.Attribute.StateChecked }, bgSelected);
			// A disabled, unselected view matches no state, so nothing is drawn for it.
			d.AddState(new int[] { Android.Resource.Attribute.StateEnabled }, bgEnabled);
			return d;
        }
		}
	}
