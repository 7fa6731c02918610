using System;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Zenmerio.Common.Debugging;
using Zenmerio.Common;
using Android.OS;

using Splat;

namespace Zenmerio.Calculator.Droid
{
	/// <summary>
	/// Extends standard Android to support useful platform semantics for invalidation and thread management.
	/// </summary>
	public static class AndroidIInvalidateAdditions
	{
		/// <summary>
		/// Runs the passed action on the UI thread.
		/// </summary>
		/// <param name="view">View.</param>
		/// <param name="action">Action.</param>
		public static void RunOnUIThread<TView>(this TView view, Action action)
			where TView : View
		{
			try {
				Activity parentActivity = null;
				try {
					// A context that is still not an activity after unwrapping makes the cast throw,
					// which is caught and leaves parentActivity null.
					Context context = view.Context;
					while (context is ContextWrapper && !(context is Activity)) {
						context = ((ContextWrapper) context).BaseContext;
					}
					parentActivity = (Activity) context;
				}catch(System.Exception) {
					//I guess there was no such parent as this type
				}

				if (parentActivity != null) {
					parentActivity.RunOnUiThread (() => {
						action ();
					});
				} else {
					//generally here it means the UI is somehow gone, so quit running actions on a broken
					//UI thread...
					CommonDebug.RecordOperation (new object[]{"Not updating invalid", view});
				}
			} catch (System.Exception ex) {
				// Exceptions from this method are logged and never reach the caller.
				ex.LogAndBreak ();
			}
		}
	}
}
