using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Calculator.Core.Notifications;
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

namespace Zenmerio.Calculator.Droid
{
    public static class ViewAdditions
    {

        /// <summary>
        /// Returns false when the view has no parent or the parent is not a view group, leaving the
        /// view where it is.
        /// </summary>
        public static bool RemoveFromHierarchy(this Android.Views.View view)
        {
            bool retVal = false;
            var parent = view.Parent;
            var viewGroup = parent as Android.Views.ViewGroup;
            if (viewGroup != null) {
                viewGroup.RemoveView(view);
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Does nothing unless the view is a native element whose model exists and has layout; the
        /// arranged rectangle becomes frame layout params.
        /// </summary>
        public static void UpdateLayoutParamsFromModel(this Android.Views.View This)
        {
            var me = This as INativeElement;
            if (me != null) {
                var model = me.GetModel();
                if (model != null && model.HasLayout) {

                    RectangleF toBe = model.Arranged;
                    var parent = This.Parent; // might be null.

                    UpdateFrameLayoutParams(This, toBe);
                }
            }
        }


        /// <summary>
        /// Returns false rather than throwing when the context getter fails; the exception is only
        /// formatted, not rethrown.
        /// </summary>
        public static bool AssertValidContext(this Android.Views.View view)
        {
            Context context = null;
            try {
                context = view.Context;
            }
            catch (Exception e) {
                var debugString = e.EverythingDebugString();
            }
            var retVal = context != null;
            return retVal;

        }


        public static void UpdateFrameLayoutParams(this Android.Views.View view, RectangleF arranged)
        {
            // The existing params are passed along so the conversion can build on them.
            var lpo = view.LayoutParameters;
            var lp = FrameLayoutParamsAdditions.FromRectangleF(arranged, lpo);
            view.LayoutParameters = lp;
        }


        /// <returns>
        /// A SizeF in pixels.
        /// Regarding the type, unlike .NET, Android deals with screen size in float.
        /// It's not clear what it should mean to have a fractional screen part, but it's what the library has, as such.
        /// </returns>
        public static SizeF GetNativeSize(this Android.Views.View This)
        {
            // WrapContent (-2) is passed directly as a measure spec, not built with
            // MeasureSpec.MakeMeasureSpec, so the result rests on how Android decodes that raw
            // value.
            int wMeasureSpec = Android.Views.ViewGroup.LayoutParams.WrapContent;
            int hMeasureSpec = Android.Views.ViewGroup.LayoutParams.WrapContent;
            This.Measure(wMeasureSpec, hMeasureSpec);
            float width = (float)This.MeasuredWidth;
            float height = (float)This.MeasuredHeight;
            var retVal = new SizeF(width, height);
            return retVal;
        }

        /// <summary>
        /// Returns "null" for a null view, so tree dumps can run over empty slots.
        /// </summary>
        public static string ToShortString(this Android.Views.View This)
        {
            if (This == null) {
                return "null";
            }
            string debugString = This.NameForObject();
            // Note the variable names are swapped: the output order is left, top, width, height.
            var width = This.Left;
            var height = This.Top;
            var left = This.Width;
            var top = This.Height;
            debugString +=  " " + width + " " + height + " " + left + " " + top;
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
            if (This.Visibility == Android.Views.ViewStates.Invisible) {
                debugString += " INVISIBLE";
            }
            if (This.Visibility == Android.Views.ViewStates.Gone) {
                debugString += " GONE";
            }
            return debugString;
        }

        /// <summary>
        /// Each nesting level adds two spaces of indent before the child's line.
        /// </summary>
        public static string ToStringTree(this Android.Views.View This, string prefix = "")
        {
            var retVal = prefix + This.ToShortString();
            var viewGroup = This as Android.Views.ViewGroup;
            if (viewGroup != null) {
                var count = viewGroup.ChildCount;
                var newPrefix = "  " + prefix;
                for (int i = 0; i < count; i++) {
                    var subView = viewGroup.GetChildAt(i);
                    var subTree = subView.ToStringTree(newPrefix);
                    retVal += "\n" + subTree;
                }
            }
            return retVal;
        }

        /// <summary>
        /// The tree built here is not logged; each delay, in seconds, schedules a call with no
        /// delays, which therefore schedules nothing further.
        /// </summary>
        public static void LogStringTree(this Android.Views.View This, params int[] delays)
        {
            string tree = This.ToStringTree();
            foreach (var delay in delays) {
                At.Do(() => {
                    This.LogStringTree();
                }, TimeSpan.FromSeconds(delay));
            }
            return;
        }

        /// <summary>
        /// Margins are rewritten and a layout requested only when the truncated integer position
        /// differs, which avoids needless relayout passes.
        /// </summary>
        public static void SetMarginsFromModel(this Android.Views.View This, Android.Widget.RelativeLayout.LayoutParams layoutParameters)
        {
            if (layoutParameters != null) {
                var me = This as INativeElement;
                if (me != null) {
                    var model = me.GetModel();
                    // Unlike the other model helpers, this does not check for a null model.
                    if (model.HasLayout) {
                        RectangleF toBe = model.Arranged;

                        int xx = (int)(toBe.X);
                        int yy = (int)(toBe.Y);

                        int hh = layoutParameters.LeftMargin;
                        int vv = layoutParameters.TopMargin;

                        if (xx != hh || yy != vv) {
                            layoutParameters.LeftMargin = (int)(toBe.X);
                            layoutParameters.TopMargin = (int)(toBe.Y);
                            This.RequestLayout();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hidden maps to Invisible, not Gone, so the view keeps its space; visibility is set only
        /// when it changes.
        /// </summary>
        public static void SetVisibilityFromModel(this Android.Views.View This)
        {
            var me = This as INativeElement;
            if (me != null) {
                var model = me.GetModel();
                if (model != null) {
                    var isHidden = model.GetIsHidden();
                    var currentHidden = This.Visibility;
                    var hiddenToBe = (isHidden) ? Android.Views.ViewStates.Invisible : Android.Views.ViewStates.Visible;
                    if (currentHidden != hiddenToBe) {
                        This.Visibility = hiddenToBe;
                    }
                }
            }
        }

        /// <summary>
        /// Assigns visibility unconditionally, unlike SetVisibilityFromModel, for first-time setup.
        /// </summary>
        public static void InitializeVisibilityFromModel(this Android.Views.View This)
        {
            var me = This as INativeElement;
            if (me != null) {
                var model = me.GetModel();
                if (model != null) {
                    var isHidden = model.GetIsHidden();
                    if (isHidden) {
                        This.Visibility = Android.Views.ViewStates.Invisible;
                    }
                    else {
                        This.Visibility = Android.Views.ViewStates.Visible;
                    }
                }
            }
        }

        private static void SetStateListDrawable(this Android.Views.View This, System.Drawing.Color bg, System.Drawing.Color selectedBG)
        {
            var d = StateListDrawableAdditions.SelectionDrawable(bg, selectedBG);
            This.Background = d;
        }

        /// <summary>
        /// Silently drops the action when the view's context is not an Activity.
        /// </summary>
        public static void RunOnUiThread(this Android.Views.View This, System.Action action)
        {
            var context = This.Context;
            var us = context as Android.App.Activity;
            if (us == null) {
                return;
            }
            us.RunOnUiThread(action);
        }

        /// <summary>
        /// Works only when the context is a MainTabActivity; returns false otherwise.
        /// </summary>
        public static bool HideKeyboard(this Android.Views.View view)
        {
            var asAppCompat = view.Context as MainTabActivity;
            var hidingSucceeded = asAppCompat != null;
            if (hidingSucceeded) {
                asAppCompat.HideKeyboard();
            }

            return hidingSucceeded;
        }
        public static bool ShowKeyboard(this Android.Views.View view)
        {
            bool retVal = false;

            var asAppCompat = view.Context as MainTabActivity;
            if (asAppCompat != null) {
                // Implicit asks for the keyboard without forcing it; the soft input may still be
                // declined by the system.
                var imm = asAppCompat.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
                imm.ShowSoftInput(view, Android.Views.InputMethods.ShowFlags.Implicit);
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Only gives focus when the model wants the keyboard; it never hides the keyboard
        /// otherwise. The model is not null-checked.
        /// </summary>
        public static void UpdateSystemKeyboardFromModel(this Android.Views.View view)
        {
            var me = view as INativeElement;
            if (me != null) {
                var model = me.GetModel();
                var wantsKeyboard = model.GetWantsSystemKeyboard();
                if (wantsKeyboard) {
                    view.GainFocus();
                }
            }
        }

        public static void UpdateBackgroundColorFromModel(this Android.Views.View view)
        {
            var me = view as INativeElement;
            if (me != null) {
                var model = me.GetModel();
                if (model == null) {
                    return;
                }
                var backgroundColor = model.BackgroundColor;
                var androidBackgroundColor = backgroundColor.ToNative();
                view.SetBackgroundColor(androidBackgroundColor);
            }
        }

        /// <summary>
        /// Makes the view focusable in both modes first; otherwise RequestFocus would fail in touch
        /// mode. The keyboard is shown only if focus was actually gained.
        /// </summary>
        public static bool GainFocus(this Android.Views.View view)
        {
            view.FocusableInTouchMode = true;
            view.Focusable = true;
            view.RequestFocus();
            var hasFocus = view.HasFocus;
            bool retVal = false;
            if (hasFocus) {
                retVal = view.ShowKeyboard();
            }
            return retVal;
        }
    }
}
