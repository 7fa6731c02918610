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
		/// <summary>
		/// Focus is moved to the decor view before clearing, so the current view losing focus does
		/// not pass it to another editable field.
		/// </summary>
		public static void HideKeyboard(this Activity activity)
			{
			var view = activity.CurrentFocus;
			if (view != null)
				{
				var decorView = activity.Window.DecorView;
				decorView.RequestFocus();
				view.ClearFocus();
				var inputMethodManager = activity.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
				inputMethodManager.HideSoftInputFromWindow(view.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.NotAlways);
				}
			}
		}
	}
