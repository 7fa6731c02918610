/*
 * Queues model-driven updates for a native view onto the UI thread of the activity that owns the
 * view's context.
 */
using System;

using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Common = Zenmerio.Common;

using Android.Content;
using Android.Views;
using Android.Graphics;
using Android.Animation;
using Android.Runtime;
using Android.Content.PM;

namespace Zenmerio.Droid
	{
	public static class AndroidIInvalidateAdditions
		{
		/// <summary>
		/// Adds the invalidation to the view's pending ones and has the main thread apply them
		/// (AndroidViewUpdater); a pending Draw redraws the view.
		/// </summary>
		public static void PostMainThreadInvalidate<TView>(this TView view, InvalidationType type)
			where TView : global::Android.Views.View, INativeElement
			{
			// Flags are ORed in, so several posts made before the UI thread runs merge into one
			// pending set, and each queued action applies whatever is pending when it runs.
			view.PendingInvalidations |= type;
			view.RunOnUIThread(() =>
				{
				// Read before Update, because Update resets the pending flags to None once it has
				// applied them.
				var draw = view.PendingInvalidations.HasDraw();
				AndroidViewUpdater.Update(view);
				if (draw)
					view.Invalidate();
				});
			}

		public static void RunOnUIThread<TView>(this TView view, Action action)
			where TView : global::Android.Views.View
            {
			try
				{
				Android.App.Activity activity = null;
				try
					{
					// The cast throws when the context is not an Activity. That exception is
					// swallowed, and the action is dropped with a recorded note instead of
					// running.
					activity = ((Android.App.Activity)view.Context);
					}
				catch (Exception) { }
				var ok = activity != null;
				if (ok)
					{
					activity.RunOnUiThread(()=>{action();});
					}
				else
					{
					CommonDebug.RecordOperation("Not updating invalid", view);
					}
				}
			catch (Exception ouch)
				{
				ouch.HandleViaOS();
				}
            }
		}
	}
