/*
 * Android base for the app's platform object. MainThreadStartup is sealed: after the shared
 * startup, it casts the platform context to an Android Context and hands it to
 * MainThreadDroidStartup for subclasses. NewAdViewHolder defaults to a holder with no ad.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Zenmerio.Common;

namespace Zenmerio.Droid
{
	public abstract class AndroidApp : PlatformApp
	{
		public AndroidApp()
		{
		}

		public virtual IAdViewHolder NewAdViewHolder()
		{
			return new NoAdViewHolder();
		}

		public abstract IAdViewHolder NewAdViewHolderIfSupported();

		public virtual void MainThreadDroidStartup(AppType app, IWindowContext mc, global::Android.Content.Context droidContext)
		{
		}

		public override sealed
			void MainThreadStartup(AppType app, IWindowContext mc, object platformContext)
		{
			base.MainThreadStartup(app, mc, platformContext);

			// The cast yields null when the platform context is not an Android Context.
			var droidContext = platformContext as global::Android.Content.Context;
			MainThreadDroidStartup(app, mc, droidContext);
		}
	}
}
