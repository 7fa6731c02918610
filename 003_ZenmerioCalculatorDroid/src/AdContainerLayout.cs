/*
 * Hosts one ad view in a frame that measures to the ad's pixel size, or to nothing while no ad
 * exists. CreateAd builds, sizes and loads the ad. CreatePlainBackground needs that ad first, and
 * adds a black backdrop of the same size behind it. Pause, Resume and DestroyAd pass lifecycle
 * calls on to the ad, and disposal destroys it as a fallback. The ad calls share one lock.
 */
using Android.Content;
using Android.Gms.Ads;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace Zenmerio.Calculator.Droid
{
	public class AdContainerLayout : FrameLayout
	{
		/// <summary>
		/// Static, so every container shares this lock, and ad work in different containers runs
		/// one call at a time.
		/// </summary>
		private static object AdLock = new object();
		public AdView Ad {
			get;
			set;
		}

		View _BackgroundView;
		public View BackgroundView {
			get {
				return _BackgroundView;
			}
			private set {
				if (value != _BackgroundView) {
					_BackgroundView = value;
				}
			}
		}

		public AdContainerLayout (Context context) 
			: base (context)
		{
		}		

		public void BringAdToFront(){
			lock (AdLock) {
				var ad = this.Ad;
				if (ad != null) {
					ad.BringToFront ();
				}
			}
		}

		public void CreateAd(){
			var context = base.Context;
			lock (AdLock) {
                var ad = AdViewAdditions.Create(context);
                var width = ad.AdWidthInPixels();
                var height = ad.AdHeightInPixels();
				var layout = new FrameLayout.LayoutParams (width, height);
				ad.LayoutParameters = layout;

				ad.LoadTestAd ();

				Ad = ad;
				this.AddView (ad);
			}
		}

		public void CreatePlainBackground(){
			var ad = this.Ad;
			if (ad != null) {
				var colorDrawable = new ColorDrawable ();
				colorDrawable.Color = Android.Graphics.Color.Black;
				Background = colorDrawable;

				var context = base.Context;
				var innerView = new View (context);
                var width = ad.AdWidthInPixels();
                var height = ad.AdHeightInPixels();
                var layout = new FrameLayout.LayoutParams (width, height);
				innerView.LayoutParameters = layout;
				BackgroundView = innerView;
				AddView (innerView);
				// The backdrop was added last and so draws over the ad; this moves the ad back to
				// the end of the child order, on top.
				BringAdToFront ();
			}
		}

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			base.OnMeasure (widthMeasureSpec, heightMeasureSpec);
			var ad = Ad;
			// Without an ad the container takes no space; otherwise its size is the ad size in
			// pixels, replacing what the base measured.
			if (ad == null) {
				this.SetMeasuredDimension (0, 0);
			} else {
				var size = ad.AdSize;
				var context = base.Context;
				var width = size.GetWidthInPixels (context);
				var height = size.GetHeightInPixels (context);
				this.SetMeasuredDimension (width, height);
			}
		}

		public void Pause(){
			lock (AdLock) {
				var ad = Ad;
				if (ad != null) {
					ad.Pause ();
				}
			}
		}

		public void Resume(){
			lock (AdLock) {
				var ad = Ad;
				if (Ad != null) {
					ad.Resume ();
				}
			}
		}

		bool DestoryingAd;
		public void DestroyAd(){
			if (!DestoryingAd) {
				lock (AdLock) {
					var ad = Ad;
					if (ad != null) {
						// Checked again inside the lock, so two callers racing past the first
						// check destroy the ad once; the flag is never cleared.
						if (!DestoryingAd) {
							DestoryingAd = true;
							ad.Destroy ();
						}
					}
				}
			}
		}

		/// <summary>
		/// Disposal is a fallback in case DestroyAd was never called.
		/// </summary>
		protected override void Dispose (bool disposing){
			if (disposing) {
				DestroyAd ();
			}
			base.Dispose (disposing);
		}
	}
}
