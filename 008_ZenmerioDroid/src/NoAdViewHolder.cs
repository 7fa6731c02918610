/*
 * Ad holder with no ad: it creates no view, reports zero size and ignores load, pause, resume and
 * destroy. As a result, AdContainerLayout measures itself to 0×0 and adds nothing.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Zenmerio.Droid
{
	public class NoAdViewHolder : IAdViewHolder
	{
		public View CastAdView { get { return null; } }

		public View CreateAdInContext(Context context)
		{
			return null;
		}

		public int AdWidthInPixels { get { return 0; } }

		public int AdHeightInPixels { get { return 0; } }

		public void LoadAd() { }

		public void Pause() { }

		public void Resume() { }

		public void Destroy() { }
	}
}
