/*
 * Extension methods that copy layout, visibility, background colour, focus and keyboard state from
 * a view's model onto the native Android view. They also expand touch regions and build debug
 * strings. A view takes part only when it implements INativeElement, and its model's arranged
 * rectangle becomes frame layout parameters or relative layout margins. Most update methods catch
 * any exception and pass it to a shared handler. That handler counts exceptions for the whole
 * process and swallows them until a limit is reached, after which each one is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using Splat;

using Zenmerio.Common;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Maths;

using AContext = Android.Content.Context;
using Zenmerio.Droid;


namespace Zenmerio.Calculator.Droid
{
    public static class AndroidViewAdditions
    {
        /// <summary>
        /// Counts every exception passed to HandleException from any method here; it is static and
        /// only ever grows.
        /// </summary>
        static int _ExceptionCount;

        #region SystemExceptionHandling

        /// <summary>
        /// Called after the count has been raised. The first nine exceptions are recorded and
        /// swallowed, and from the tenth on each one is recorded as reaching the limit and
        /// rethrown. For example, a count of 9 passes 9 &lt; 10 and is ignored, while a count of 10
        /// fails the test and throws.
        /// </summary>
        static void _ReleaseHandleException(Exception e)
        {
            if (_ExceptionCount < 10)
            {
                CommonDebug.RecordOperation("ignoring exception", e.EverythingDebugString());
            }
            else
            {
                CommonDebug.RecordOperation
                    ("limit of 10 ignored exceptions reached");
                throw e;
            }
        }

        static void HandleException(Exception e)
        {
            ++_ExceptionCount;
            _ReleaseHandleException(e);
        }

        #endregion

        /// <summary>
        /// Lazily yields the direct children of a view group in index order; any other view yields
        /// nothing. The child count is read once, when enumeration starts.
        /// </summary>
        public static IEnumerable<View> GetAndroidChildren(this View view)
        {
            var vg = view as ViewGroup;
            if (vg != null)
            {
                var n = vg.ChildCount;
                for (int _ = 0; _ < n; _++)
                {
                    var child = vg.GetChildAt(_);
                    yield return child;
                }
            }
        }

        /// <summary>
        /// Returns true only when the view has a parent that is a view manager and the removal does
        /// not throw; a detached view returns false.
        /// </summary>
        public static bool RemoveFromHierarchy(this View view) 
        {
            var result = false;

            try
            {
                var parent = view.Parent;
                var vm = parent as IViewManager;
                if (vm != null)
                {
                    vm.RemoveView(view);
                    result = true;
                }
            }
            catch (Exception e)
            {
                HandleException(e);
            }

            return result;
        }

        /// <summary>
        /// Does nothing for a view without a model or whose model has no layout yet, so an
        /// unarranged model never overwrites the view's parameters.
        /// </summary>
        public static void UpdateLayoutParamsFromModel(this View view)
        {
            try
            {
                var ne = view as INativeElement;
                if (ne != null)
                {
                    var model = ne.GetModel();
                    if (model != null && model.HasLayout)
                    {
                        var arranged = model.Arranged;
                        view.UpdateFrameLayoutParams(arranged);
                    }
                }
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// True when the view's Context can be read and is not null. An exception while reading it
        /// is caught here, without going to the shared counter, and gives false.
        /// </summary>
        public static bool AssertValidContext(this View view)
        {
            AContext context = null;
            try
            {
                context = view.Context;
            }
            catch (Exception e)
            {
                var desc = e.EverythingDebugString();
            }

            var did = context != null;
            return did;
        }

        /// <summary>
        /// The view's current parameters are passed in, so existing FrameLayout parameters are
        /// reused rather than replaced.
        /// </summary>
        public static void UpdateFrameLayoutParams
            (this View view, RectangleF arranged)
        {
            try
            {
                var me = view.LayoutParameters;
                var layoutParams = 
                    FrameLayoutParamsAdditions.FromRectangleF(arranged, me);
                view.LayoutParameters = layoutParams;
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// An unspecified measure spec is used for both axes, so the view takes the size it wants.
        /// </summary>
        public static SizeF GetNativeSize(this View This)
        {
            var wms = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            var hms = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            // Measure fills in MeasuredWidth and MeasuredHeight, which are read right after; the
            // size is in pixels.
            This.Measure(wms, hms);
            var width = This.MeasuredWidth;
            var height = This.MeasuredHeight;
            var result = new SizeF(width, height);

            return result;
        }
        
        #region Debugging Aids

        /// <summary>
        /// Gives the view's name followed by its left, top, width and height. A view at left 10 and
        /// top 20, 100 wide and 40 high, gives its name then "10 20 100 40". A null view gives
        /// "null".
        /// </summary>
        public static string ToAndroidShortStringWithoutModel(this View view)
        {
            if (view == null)
            {
                return "null";
            }
            var name = ObjectNamer.NameForObject(view);
            var left = view.Left;
            var top = view.Top;
            var width = view.Width;
            var height = view.Height;
            var result = name + " " + left + " " + top + " " + width + " " + height;
            return result;
        }
        
        /// <summary>
        /// Always starts with " |". A native element adds " null" or its model's name and arranged
        /// rectangle. " INVISIBLE" or " GONE" is added for a hidden view, so a plain view that is
        /// shown normally gives just " |".
        /// </summary>
        public static string ModelShortString(this View view)
        {
            string result = " |";
            var ne = view as INativeElement;
            if (ne != null)
            {
                var model = ne.GetModel();
                if (model == null)
                {
                    result += " null";
                }
                else
                {
                    var arranged = model.Arranged;
                    result += " " 
                           + ObjectNamer.NameForObject(model) + " "
                           + arranged.ToShortString();
                }
            }

            if (view.Visibility == ViewStates.Invisible)
            {
                result += " INVISIBLE";
            }
            if (view.Visibility == ViewStates.Gone)
            {
                result += " GONE";
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Unregisters the view from its model and then clears the view's model; a view with no
        /// model is left untouched.
        /// </summary>
        public static void Reset<TView>(this TView view)
            where TView : View, INativeElement
        {
		    var model = view.GetModel();
            if (model != null)
            {
                model.UnregisterNativeElement(view, false);
                view.ClearModel();
		    }
	    }

#region Debugging Output

        public static string ToAndroidShortString(this View view)
        {
            var result = view.ToAndroidShortStringWithoutModel();
            result += view.ModelShortString();

            return result;
        }
        
        /// <summary>
        /// Builds a text tree in pre-order: each view is on its own line, with its children below
        /// it and two more leading spaces per level. A root with one child that has one child gives
        /// lines indented by zero, two and four spaces.
        /// </summary>
        public static string ToStringTree(this View This, string prefix = "")
        {
            var result =  prefix + This.ToAndroidShortString();
            var childResult = result;

            var ViewGroup = This as ViewGroup;
            if (ViewGroup != null)
            {
                var childCount = ViewGroup.ChildCount;
                var childPrefix = "  " + prefix;
                for (var i = 0; i < childCount; ++i)
                {
                    var child = ViewGroup.GetChildAt(i);
                    var childString = child.ToStringTree(childPrefix);
                    childResult = childResult + "\n" + childString;
                }
            }

            return childResult;
        }

        public static void SetMarginsFromModel
            (this View This, RelativeLayout.LayoutParams layoutParameters)
        {
            try 
            {
                if (layoutParameters != null)
                {
                    var ne = This as INativeElement;
                    if (ne != null)
                    {
                        var model = ne.GetModel();
                        if (model.HasLayout)
                        {
                            RectangleF arranged = model.Arranged;
                            // Arranged X and Y are truncated to whole pixels, so 12.7 becomes 12.
                            // Layout is requested only when a margin actually changes, which
                            // avoids an extra layout pass on every update.
                            int x = (int)arranged.X;
                            int y = (int)arranged.Y;
                            int marginLeft = layoutParameters.LeftMargin;
                            int marginTop = layoutParameters.TopMargin;
                            if (x != marginLeft || y != marginTop)
                            {
                                layoutParameters.LeftMargin = x;
                                layoutParameters.TopMargin = y;
                                This.RequestLayout();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }
        
        /// <summary>
        /// A hidden model makes the view Invisible, not Gone, so it still takes up its space in the
        /// layout. Visibility is set only when it would change.
        /// </summary>
        public static void SetVisibilityFromModel(this View This)
        {
            try 
            {
                var ne = This as INativeElement;
                if (ne != null)
                {
                    var model = ne.GetModel();
                    if (model != null)
                    {
                        var isHidden = model.GetIsHidden();
                        var visibility = This.Visibility;
                        var newVisibility = isHidden 
                            ? ViewStates.Invisible : ViewStates.Visible;
                        if (visibility != newVisibility)
                        {
                            This.Visibility = newVisibility;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }
        
        /// <summary>
        /// Unlike SetVisibilityFromModel, this always assigns Visibility, for setting up a view the
        /// first time.
        /// </summary>
        public static void InitializeVisibilityFromModel(this View This)
        {
            try 
            {
                var ne = This as INativeElement;
                if (ne != null)
                {
                    var model = ne.GetModel();
                    if (model != null)
                    {
                        var isHidden = model.GetIsHidden();
                        if (isHidden)
                        {
                            This.Visibility = ViewStates.Invisible;
                        }
                        else
                        {
                            This.Visibility = ViewStates.Visible;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

#endregion

        /// <summary>
        /// Gives the view a background drawable with the plain colour and the colour shown when
        /// selected.
        /// </summary>
        static void SetStateListDrawable
            (this View This, System.Drawing.Color bg, System.Drawing.Color selectedBG)
        {
            var selectionDrawable = bg.SelectionDrawable(selectedBG);
            This.Background = selectionDrawable;
        }

        /// <summary>
        /// Works only when the view's context is the main tab activity; otherwise nothing is hidden
        /// and false is returned.
        /// </summary>
        public static bool ForceHideKeyboard(this View view)
        {
            var activity = view.Context as MainTabActivity;
            var did = activity != null;
            if (did)
            {
                activity.HideKeyboard();
            }
            return did;
        }

        /// <summary>
        /// Asks for the soft keyboard with the Implicit flag. The result is true whenever the
        /// view's context is the main tab activity, whether or not the keyboard appears.
        /// </summary>
        public static bool ShowKeyboard(this View view)
        {
            bool result = false;
            var activity = view.Context as MainTabActivity;
            if (activity != null)
            {
                var imm = activity.GetSystemService
                    (global::Android.Content.Context.InputMethodService)
                        as Android.Views.InputMethods.InputMethodManager;

                imm.ShowSoftInput(view,
                    Android.Views.InputMethods.ShowFlags.Implicit);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Takes focus and shows the keyboard only when the model wants the system keyboard. It
        /// never hides the keyboard when the model stops wanting it.
        /// </summary>
        public static void UpdateSystemKeyboardFromModel(this View view)
        {   
            try
            {
                var ne = view as INativeElement;
                if (ne != null)
                {
                    var model = ne.GetModel();
                    var keyboard = model.GetWantsSystemKeyboard();
                    if (keyboard)
                    {
                        view.GainFocus();
                    }
                }
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public static void UpdateBackgroundColorFromModel(this View view)
        {   
            var ne = view as INativeElement;
            if (ne != null)
            {
                var model = ne.GetModel();
                if (model != null)
                {
                    try
                    {   
                        // The model's colour is converted to an Android colour through Splat
                        // before it is set.
                        var color = model.GetBackgroundColor();
                        var nc = Splat.ColorExtensions.ToNative(color);
                        view.SetBackgroundColor(nc);
                    }
                    catch (Exception e)
                    {
                        HandleException(e);
                    }
                }
            }
        }

        /// <summary>
        /// The view is first made focusable in both touch and non-touch mode, because RequestFocus
        /// has no effect on a view that cannot take focus. The keyboard is shown only if focus was
        /// actually taken.
        /// </summary>
        public static bool GainFocus(this View view)
        {
            bool did = false;

            try
            {
                view.FocusableInTouchMode = true;
                view.Focusable = true;
                view.RequestFocus();
                var hasFocus = view.HasFocus;
                if (hasFocus)
                {
                    did = view.ShowKeyboard();
                }
            }
            catch (Exception e)
            {
                HandleException(e);
            }

            return did;
        }

        /// <summary>
        /// Returns the view's frame in its parent's coordinates, or an empty rectangle for a view
        /// with no parent.
        /// </summary>
        public static RectangleF GetAndroidArranged(this View view)
        {
            var parent = view.Parent;
            if (parent == null)
            {
                return RectangleF.Empty;
            }

            var left = view.Left;
            var top = view.Top;
            var width = view.Width;
            var height = view.Height;
            var frameF = new RectangleF(left, top, width, height);

            return frameF;
        }

        /// <summary>
        /// Detaches the view from its model in the same way as Reset.
        /// </summary>
        public static void AndroidDisconnectModel<TView>(this TView view)
            where TView : View, INativeElement
        {
		    var model = view.GetModel();
            if (model != null)
            {
                model.UnregisterNativeElement(view, false);
                view.ClearModel();
		    }
	    }
        
        /// <summary>
        /// Gives the parent a touch delegate that sends touches in the child's frame, widened by
        /// the outset, to the child. It returns true unless either view is null. A view holds only
        /// one touch delegate, so each call replaces the parent's previous one. When the widened
        /// frame is not a number, the delegate is cleared.
        /// </summary>
        public static bool TryExpandChildTouchRegion
            (this View parent, View child, ThicknessF outset, bool recurseAsNeeded)
        {
            bool result = false;
            if (parent != null && child != null)
            {
                var frameF = child.GetFrameF();
                // The outset is scaled by -1 so it can be applied as an inset of the child's
                // frame.
                var inset = outset.Times(-1f, false);
                TouchDelegate touchDelegate = null;
                var bounds = frameF.Inset(inset);
                var childRect = new Rect();
                var native = bounds.ToNative();
                native.Round(childRect);
                if (!bounds.IsNaN())
                {
                    touchDelegate = new TouchDelegate(childRect, child);
                }
                parent.TouchDelegate = touchDelegate;

                // When the widened area reaches outside the parent, the part beyond the parent's
                // bounds is passed on. The parent's own touch region in its parent then grows by
                // that amount, and so on up the tree.
                if (recurseAsNeeded)
                {
                    var parentRect = new RectangleF(0, 0, parent.Width, parent.Height);
                    if (!parentRect.Contains(bounds))
                    {
                        var inset2 = bounds.InsetToRect(parentRect);
                        parent.TryExpandTouchRegion(inset2, recurseAsNeeded);
                    }
                }

                result = true;
            }

            return result;
        }

        /// <summary>
        /// Widens this view's touch region through its parent's touch delegate.
        /// </summary>
        public static bool TryExpandTouchRegion
            (this View view, ThicknessF outset, bool recurseAsNeeded)
        {   
            var parent = view.Parent;
            var parentView = parent as View;

            var did = parentView.TryExpandChildTouchRegion(view, outset, recurseAsNeeded);

            return did;
        }

        /// <summary>
        /// Like GetAndroidArranged but without the parent check, so a detached view still gives its
        /// last laid-out frame.
        /// </summary>
        public static RectangleF GetFrameF(this View view)
        {
            var top = view.Top;
            var left = view.Left;
            var height = view.Height;
            var width = view.Width;
            var result = new RectangleF(left, top, width, height);
            return result;
        }

        /// <summary>
        /// The view's model, or null for a view that is not a native element.
        /// </summary>
        public static IElement DebugModel(this View view)
        {
            var ne = view as INativeElement;
            var result = view is INativeElement ? ne.GetModel() : null;

            return result;
        }
    }
}
