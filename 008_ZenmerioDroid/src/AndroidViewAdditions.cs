/*
 * Extension methods that keep a native Android view in step with its model element: layout
 * parameters, visibility, background colour, keyboard focus and enlarged touch areas, plus short
 * debug descriptions of views. Most updaters cast the view to INativeElement, read its model, and
 * change the view only from the model's values. Exceptions inside them go through one process-wide
 * counter: the first nine are recorded and ignored, and from the tenth on they are rethrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Common = Zenmerio.Common;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Graphics;
using Native = Zenmerio.Common.Graphics.Native;
using Splat;
using AndroidOS = Android.OS;


namespace Zenmerio.Droid
	{
	public static class AndroidViewAdditions
		{
		/// <summary>
		/// Never reset. Because HandleException increments before the check, calls 1 to 9 see a
		/// count below 10 and are ignored, and call 10 and every later one rethrows.
		/// </summary>
		static int _ExceptionCount = 0;
		static void _ReleaseHandleException(Exception e)
			{
			if (_ExceptionCount < 10)
				CommonDebug.RecordOperation("ignoring exception", e.EverythingDebugString());
			else
				{
				CommonDebug.RecordOperation("limit of 10 ignored exceptions reached");
				throw e;
				}
			}

		static void HandleException(Exception e)
			{
			_ExceptionCount++;
			_ReleaseHandleException(e);
			}

		public static IEnumerable<Android.Views.View> GetAndroidChildren(this Android.Views.View view)
			{
			// Yields children lazily in index order; a view that is not a ViewGroup yields
			// nothing.
			if (view is ViewGroup parent)
				{
				var n = parent.ChildCount;
				for (var i=0;i<n;i++)
					{
					var child = parent.GetChildAt(i);
					yield return child;
					}
				}
			}
		
		public static bool RemoveFromHierarchy(this Android.Views.View view)
			{
			var removed = false;
			try
				{
				var parent = view.Parent;
				// Only a parent that implements IViewManager can remove the view. With no parent,
				// or another kind of parent, false is returned and the view stays where it is.
				if (parent is IViewManager manager)
					{
					manager.RemoveView(view);
					removed = true;
					}
				}
			catch (Exception e)
				{
				HandleException(e);
				}
			return removed;
			}

		public static void UpdateLayoutParamsFromModel(this Android.Views.View view)
			{
			try
				{
				if (view is INativeElement native)
					{
					var model = native.GetModel();
					// A model without layout leaves the current parameters untouched.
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

		public static bool AssertValidContext(this Android.Views.View view)
			{
			Android.Content.Context context = null;
			try
				{
				// A Context read that throws counts as having no context, so the result is false.
				context = view.Context;
				}
			catch (Exception e)
				{
				var s = e.EverythingDebugString();
				}
			return context != null;
			}

		public static void UpdateFrameLayoutParams(this Android.Views.View view, RectangleF arranged)
			{
			try
				{
				var existing = view.LayoutParameters;
				// Parameters are replaced only when they are not FrameLayout params or some edge
				// differs by a pixel or more, since assigning LayoutParameters requests a new
				// layout.
				if (!existing.ViewLayoutParamsMatchRectangle(arranged))
					{
					var fromRect = FrameLayoutParamsAdditions.FromRectangleF(arranged, existing);
					view.LayoutParameters = fromRect;
					}
				}
			catch (Exception e)
				{
				HandleException(e);
				}
			}

		/// <summary>
		/// An unspecified measure spec is used for both axes, and the measured size
		/// comes back in pixels.
		/// </summary>
		public static SizeF GetNativeSize(this Android.Views.View view)
			{
			var widthSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
			var heightSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
			// Measuring overwrites the view's measured size with its preferred size under no
			// parent constraint.
			view.Measure(widthSpec, heightSpec);
			var s = new SizeF(view.MeasuredWidth, view.MeasuredHeight);
			return s;
			}

		public static string ToAndroidShortStringWithoutModel(this Android.Views.View view)
			{
			if (view == null) return "null";
			var name = Zenmerio.Common.Debugging.ObjectNamer.NameForObject(view);
			var x = view.Left;
			var y = view.Top;
			var w = view.Width;
			var h = view.Height;
			// Name, then left, top, width and height in pixels separated by spaces, for example a
			// name followed by "10 20 100 50".
			var description = name+" "+x+" "+y+" "+w+" "+h;
			return description;
			}

		public static string ModelShortString(this Android.Views.View view)
			{
			// Starts with " |" so it reads as a suffix after the geometry text; a view that is not
			// an INativeElement gets only the visibility markers.
			string modelDescription = " |";
			if (view is INativeElement native)
				{
				var model = native.GetModel();
				if (model == null)
					{
					modelDescription += " null";
					}
				else
					{
					var arranged = model.Arranged;
					modelDescription += " "+Zenmerio.Common.Debugging.ObjectNamer.NameForObject(model)+" "+arranged.ToShortString();
					}
				}
			if (view.Visibility == ViewStates.Invisible) modelDescription += " INVISIBLE";
			if (view.Visibility == ViewStates.Gone) modelDescription += " GONE";
			return modelDescription;
			}

		public static string ToAndroidShortString(this Android.Views.View view)
			{
			if (view == null) return "null";
			var description = view.ToAndroidShortStringWithoutModel();
			description += view.ModelShortString();
			return description;
			}

		public static void SetVisibilityFromModel(this Android.Views.View This)
			{
			try
				{
				if (This is INativeElement native)
					{
					var model = native.GetModel();
					if (model != null)
						{
						var isHidden = model.GetIsHidden();
						var currentVisibility = This.Visibility;
						// Hidden maps to Invisible and never Gone, so a hidden view keeps its
						// layout space; the value is written only on change, unlike
						// InitializeVisibilityFromModel, which always assigns.
						var visibility = isHidden ? ViewStates.Invisible : ViewStates.Visible;
						if (currentVisibility != visibility)
							This.Visibility = visibility;
						}
					}
				}
			catch (Exception e)
				{
				HandleException(e);
				}
			}

		public static void InitializeVisibilityFromModel(this Android.Views.View view)
			{
			try
				{
				if (view is INativeElement native)
					{
					var model = native.GetModel();
					if (model != null)
						{
						var isHidden = model.GetIsHidden();
						if (isHidden)
							view.Visibility = ViewStates.Invisible;
						else
							view.Visibility = ViewStates.Visible;
						}
					}
				}
			catch (Exception e)
				{
				HandleException(e);
				}
			}

		public static bool ForceHideKeyboard(this Android.Views.View view)
			{
			var activity = view.Context as Activity;
			// False when the context is not an Activity; the keyboard is then left as it is.
			var ok = activity != null;
			if (ok)
				{
				activity.HideKeyboard();
				}
			return ok;
			}

		public static bool ShowKeyboard(this Android.Views.View view)
			{
			var ok = false;
			var context = view.Context;
			if (context != null)
				{
				var inputMethodManager = context.GetSystemService(Context.InputMethodService) as InputMethodManager;
				inputMethodManager.ShowSoftInput(view, ShowFlags.Implicit);
				// True once the request is made, whether or not a keyboard actually appears.
				ok = true;
				}
			return ok;
			}

		public static void UpdateSystemKeyboardFromModel(this Android.Views.View view)
			{
			try
				{
				if (view is INativeElement native)
					{
					var model = native.GetModel();
					// The model is not checked for null here, so a view without a model ends in
					// the catch and counts toward the exception limit.
					var shouldBeFirstResponder = model.GetWantsSystemKeyboard();
					if (shouldBeFirstResponder)
						{
						// note, we never resign, we leave it up to natural forces to determine focus
						view.GainFocus();
						}
					}
				}
			catch (Exception e)
				{
				HandleException(e);
				}
			}

		public static void UpdateBackgroundColorFromModel(this Android.Views.View view)
			{
			if (view is INativeElement native)
				{
				var model = native.GetModel();
				if (model != null)
					{
					try
						{
						// The cast throws when the model does not implement IGetBackgroundColor;
						// that exception also counts toward the limit.
						var background = ((IGetBackgroundColor)model).GetBackgroundColor();
						var backgroundNative = background.ToNative();
						view.SetBackgroundColor(backgroundNative);
						}
					catch (Exception e)
						{
						HandleException(e);
						}
					}
				}
			}

		// 'RequestFocus' must be within a focusable view or layout chain
		public static bool GainFocus(this Android.Views.View view)
			{
			var gainedFocus = false;
			try
				{
				// NB prerequisites for focus are fundamental; cf https://developer.android.com/guide/topics/ui/ui-events#FocusHandling
				view.FocusableInTouchMode = true;
				view.Focusable = true;
				view.RequestFocus();
				var hasFocus = view.HasFocus;
				// The result is true only when RequestFocus really took focus and ShowKeyboard
				// found a context.
				if (hasFocus)
					{
					/* it also seems that the keyboard doesnt show up unless we are actually first-responder (not implicit)
			 		a mess!
			 		*/
					gainedFocus = view.ShowKeyboard();
					}
				}
			catch (Exception e)
				{
				HandleException(e);
				}
			return gainedFocus;
			}

		public static RectangleF GetAndroidArranged(this Android.Views.View view)
			{
			var parent = view.Parent;
			// A detached view gives Empty; otherwise the result is the same as GetFrameF, the
			// frame in the parent's coordinates.
			if (parent == null)
				return RectangleF.Empty;
			var x = view.Left;
			var y = view.Top;
			var w = view.Width;
			var h = view.Height;
			var arranged = new RectangleF(x, y, w, h);
			return arranged;
			}

		public static bool TryExpandChildTouchRegion(this Android.Views.View parent, Android.Views.View child, Common.ThicknessF outset, bool recurseAsNeeded)
			{
			var ok = false;
			if (parent != null && child != null)
				{
				var frame = child.GetFrameF();
				// The outset is negated and passed to Inset, so the child's frame grows outward by
				// the outset on each edge.
				var offsets = outset.Times(-1f, false);
				TouchDelegate delegateInstance = null;

				var arranged = frame.Inset(offsets);
				var area = new Android.Graphics.Rect();
				arranged.ToNative().Round(area);
				if (!arranged.IsNaN())
					delegateInstance = new TouchDelegate(area, child);

				// Assigned even when null, so a NaN frame clears the parent's delegate. A view
				// holds only one TouchDelegate, so this replaces any delegate set earlier for
				// another child.
				parent.TouchDelegate = delegateInstance;

				if (recurseAsNeeded)
					{
					// if we've created a delegate that sticks out beyond the parent's region, 
					// we need to pad out the parent's request edges as well
					var parentFrame = new RectangleF(0, 0, parent.Width, parent.Height);
					// Both rectangles are in the parent's coordinates, because a child frame uses
					// Left and Top relative to its parent.
					if (!parentFrame.Contains(arranged))
						{
						// The parent's own touch area in its parent is grown by how far the area
						// sticks out, and that call in turn replaces the grandparent's delegate,
						// repeating up the tree while the area keeps sticking out.
						var expandEdgesForRect = arranged.InsetToRect(parentFrame);
						parent.TryExpandTouchRegion(expandEdgesForRect, recurseAsNeeded);
						}
					}

				// True whenever both views exist, even when a NaN frame left no delegate set.
				ok = true;
				}
			return ok;
			}

		public static bool TryExpandTouchRegion(this Android.Views.View view, Common.ThicknessF outset, bool recurseAsNeeded)
			{
			var parentObject = view.Parent;

			// A parent that is not a View, such as the view hierarchy's root, gives null, and the
			// result is then false.
			var parent = parentObject as Android.Views.View;
			var ok = TryExpandChildTouchRegion(parent, view, outset, recurseAsNeeded);
			return ok;
			}

		public static RectangleF GetFrameF(this Android.Views.View view)
			{
			// Left and Top are relative to the parent, in pixels.
			var y = view.Top;
			var x = view.Left;
			var h = view.Height;
			var w = view.Width;
			var frame = new RectangleF(x, y, w, h);
			return frame;
			}
		}
	}
