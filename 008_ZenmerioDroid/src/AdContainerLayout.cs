using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Gestures;

namespace Zenmerio.Droid
{
	/// <summary>
	/// Holds the ad view above a fixed-size background view. One static lock serializes ad work
	/// across all containers.
	/// </summary>
	public class AdContainerLayout : FrameLayout
	{
		static object AdLock = new object();

		View _BackgroundView;

		public IAdViewHolder AdViewHolder { get; set; }
		public View Ad
		{
			get
			{
				return AdViewHolder.CastAdView;
			}
		}

		public AdContainerLayout(Context context, IAdViewHolder adViewHolder) : base(context)
		{
			CommonDebug.Assert(adViewHolder != null);
			AdViewHolder = adViewHolder;
		}

		public View BackgroundView
		{
			get
			{
				return _BackgroundView;
			}
			private set
			{
				if (value != _BackgroundView)
				{
					_BackgroundView = value;
				}
			}
		}

		public void BringAdToFront()
		{

			lock (AdLock)
			{
				var ad = Ad;
				if (ad != null)
				{
					ad.BringToFront();
				}
			}
		}

		public void CreateAd()
		{
			var context = Context;
			lock (AdLock)
			{
				var view = AdViewHolder.CreateAdInContext(context);
				if (view != null)
				{
					var width = AdViewHolder.AdWidthInPixels;
					var height = AdViewHolder.AdHeightInPixels;
					// The ad is given exactly the size the holder reports.
					var params_ = new FrameLayout.LayoutParams(width, height);
					view.LayoutParameters = params_;

					AdViewHolder.LoadAd();
					AddView(view);
				}
			}
		}

		bool DestroyingAd;
		/// <summary>
		/// Does nothing when the holder has no ad view. The background is added first and the ad is
		/// then brought in front of it.
		/// </summary>
		public void CreatePlainBackground()
		{
			var ad = Ad;
			if (ad != null)
			{
				// Can't have a transparent background or the overlap color won't be right.
				ColorDrawable color = new ColorDrawable();
				color.Color = global::Android.Graphics.Color.Green;
				Background = color;

				var Context = this.Context;
				var background = new global::Android.Views.View(Context);
				var width = AdViewHolder.AdWidthInPixels;
				var height = AdViewHolder.AdHeightInPixels;
				var params_ = new FrameLayout.LayoutParams(width, height);
				background.LayoutParameters = params_;
				BackgroundView = background;
				AddView(background);

				BringAdToFront();
			}
		}

		/// <summary>
		/// Collapses to zero size when there is no ad, so an empty container takes no space.
		/// </summary>
		protected override
			void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
			var ad = Ad;
			if (ad == null)
			{
				SetMeasuredDimension(0, 0);
			}
			else
			{
				var width = AdViewHolder.AdWidthInPixels;
				var height = AdViewHolder.AdHeightInPixels;
				SetMeasuredDimension(width, height);
			}
		}

		public void Pause()
		{
			lock (AdLock)
			{
				AdViewHolder.Pause();
			}
		}

		public void Resume()
		{
			lock (AdLock)
			{
				AdViewHolder.Resume();
			}
		}

		/// <summary>
		/// DestroyingAd is checked both outside and inside the lock, so Destroy runs at most once
		/// even when two calls race or disposal also runs.
		/// </summary>
		public void DestroyAd()
		{
			if (!DestroyingAd)
			{
				lock (AdLock)
				{
					// We actually checked this because there is a potential that DestroyAd can be called
					// multiple times by an interesting race condition.
					// If that is the case, DestroyAd will saftey fail in when the ad is set to null
					// the second time.
					if (AdViewHolder.CastAdView != null)
					{
						if (!DestroyingAd)
						{
							DestroyingAd = true;
							AdViewHolder.Destroy();
						}
					}
				}
			}
		}

		/// <summary>
		/// Disposal is a fallback in case DestroyAd was never called.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DestroyAd();
			}
			base.Dispose(disposing);
		}
	}
}
