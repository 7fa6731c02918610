/*
 * Extension helpers for an Android activity: one hides the soft keyboard by moving focus off the
 * focused view, and the other builds a short text of the activity's type and lifecycle state for
 * crash reports.
 */
using Splat;

using Android.App;
using Android.Graphics;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Zenmerio.Droid
	{
	public static class ActivityExtensions
		{
		public static void HideKeyboard(this Activity activity)
			{
			var view = activity.CurrentFocus;
			// Nothing happens when no view has focus, because the keyboard is hidden through the
			// focused view's window token.
			if (view != null)
				{
				var decorView = activity.Window.DecorView;
				// Focus moves to the window's decor view before the focused view clears its own,
				// so focus has somewhere to land.
				decorView.RequestFocus();
				view.ClearFocus();
				var inputMethodManager = activity.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
				inputMethodManager.HideSoftInputFromWindow(view.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.NotAlways);
				}
			}

		/// <summary>
		/// The activity's class and whether it is finishing or destroyed, for crash reports.
		/// </summary>
		public static string ToDebugString(this Activity activity)
			{
			if (activity == null)
				return "null";
			var result = activity.GetType().Name;
			if (activity.IsFinishing)
				result += " finishing";
			if (activity.IsDestroyed)
				result += " destroyed";
			return result;
			}
		}
	}
