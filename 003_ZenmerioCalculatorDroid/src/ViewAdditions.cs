/*
 * Extension helpers for Android views. They produce a one-line debug description, including the
 * model's arranged rectangle and visibility for native element views, and schedule repeated tree
 * logging. They also set a selection background, dispatch work to the UI thread, and hide the
 * keyboard through MainTabActivity.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.Droid;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using Splat;
using System;
using System.Drawing;
using Button = Android.Widget.Button;
using Orientation = Android.Widget.Orientation;
using System.Timers;
using Zenmerio.Droid;

namespace Zenmerio.Calculator.Droid
{
    public static class ViewAdditions
    {

        public static string ToShortString(this Android.Views.View This)
        {
            // A null view yields the text "null" instead of failing.
            if (This == null) {
                return "null";
            }
            string debugString = This.NameForObject();
            // The output order is left, top, width, height.
            var left = This.Left;
            var top = This.Top;
            var width = This.Width;
            var height = This.Height;
            debugString +=  " " + left + " " + top + " " + width + " " + height;
            // Views that are INativeElement also show " | " plus the model name and its arranged
            // rectangle, or " | null" when there is no model.
            var me = This as INativeElement;
            if (me != null) {
                var model = me.GetModel();
                if (model == null) {
                    debugString += " | null";
                }
                else {
                    var arranged = model.Arranged;
                    debugString += " | " + model.NameForObject() + " " + arranged.ToShortString();
                }
            }
            // A Visible view gets no suffix; only Invisible and Gone are marked.
            if (This.Visibility == Android.Views.ViewStates.Invisible) {
                debugString += " INVISIBLE";
            }
            if (This.Visibility == Android.Views.ViewStates.Gone) {
                debugString += " GONE";
            }
            return debugString;
        }

        public static void LogStringTree(this Android.Views.View This, params int[] delays)
        {
            string tree = This.ToStringTree();
            // Each delay, in seconds, schedules one later call with no delays, so nothing further
            // is scheduled after it; with no delays nothing is scheduled at all.
            foreach (var delay in delays) {
                At.Do(() => {
                    This.LogStringTree();
                }, TimeSpan.FromSeconds(delay));
            }
            return;
        }

        private static void SetStateListDrawable(this Android.Views.View This, System.Drawing.Color bg, System.Drawing.Color selectedBG)
        {
            // Uses the same selection drawable as the list adapter: bg normally and selectedBG
            // when selected.
            var d = StateListDrawableAdditions.SelectionDrawable(bg, selectedBG);
            This.Background = d;
        }

        public static void RunOnUiThread(this Android.Views.View This, System.Action action)
        {
            var context = This.Context;
            var us = context as Android.App.Activity;
            // When the view's Context is not an Activity, the action is dropped without running.
            if (us == null) {
                return;
            }
            us.RunOnUiThread(action);
        }

        public static bool HideKeyboard(this Android.Views.View view)
        {
            var asAppCompat = view.Context as MainTabActivity;
            // Returns true only when the view's Context is a MainTabActivity, which then hides the
            // keyboard.
            var hidingSucceeded = asAppCompat != null;
            if (hidingSucceeded) {
                asAppCompat.HideKeyboard();
            }

            return hidingSucceeded;
        }
    }
}
