// Stand-in for Google Mobile Ads (Android.Gms.Ads): an AdView takes its ad size and draws nothing; a load
// asks no network and shows no ad, so nothing is earned.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Gms.Ads
{
	public class AdSize : Java.Lang.Object
	{
		AdSize (int widthDp, int heightDp) { Width = widthDp; Height = heightDp; }

		/// <summary>In dp; -1 is the full width and -2 the smart height.</summary>
		public int Width { get; }
		public int Height { get; }

		public static readonly AdSize SmartBanner = new AdSize (-1, -2);
		public static readonly AdSize Banner = new AdSize (320, 50);

		public int GetWidthInPixels (Context context)
		{
			var m = context.Resources.DisplayMetrics;
			return Width == -1 ? m.WidthPixels : (int)Math.Round (Width * m.Density);
		}

		/// <summary>A smart banner is 32 dp high on screens up to 400 dp, 90 dp above 720 dp, 50 dp between.</summary>
		public int GetHeightInPixels (Context context)
		{
			var m = context.Resources.DisplayMetrics;
			int heightDp = Height;
			if (Height == -2) {
				var screenDp = m.HeightPixels / m.Density;
				heightDp = screenDp <= 400 ? 32 : screenDp > 720 ? 90 : 50;
			}
			return (int)Math.Round (heightDp * m.Density);
		}
	}

	public class AdRequest : Java.Lang.Object
	{
		public const string DeviceIdEmulator = "B3EEABB8EE11C2BE770B684D95219ECB";

		AdRequest (IReadOnlyList<string> testDevices) { TestDevices = testDevices; }

		public IReadOnlyList<string> TestDevices { get; }

		public class Builder : Java.Lang.Object
		{
			readonly List<string> _TestDevices = new List<string> ();

			public Builder AddTestDevice (string deviceId)
			{
				_TestDevices.Add (deviceId);
				return this;
			}

			public AdRequest Build () => new AdRequest (_TestDevices.ToArray ());
		}
	}

	/// <summary>An ad slot of the ad size that never fills: it measures to the size and draws nothing.</summary>
	public class AdView : ViewGroup
	{
		public AdView (Context context) : base (context) { }

		public AdSize AdSize { get; set; }
		public string AdUnitId { get; set; }
		public AdRequest LastRequest { get; private set; }
		public bool IsPaused { get; private set; }
		public bool IsDestroyed { get; private set; }

		public void LoadAd (AdRequest request)
		{
			if (AdSize == null || AdUnitId == null)
				throw new InvalidOperationException ("The ad size and ad unit ID must be set before loadAd is called.");
			LastRequest = request;
		}

		public void Pause () => IsPaused = true;
		public void Resume () => IsPaused = false;
		public void Destroy () => IsDestroyed = true;

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			int w = AdSize?.GetWidthInPixels (Context) ?? 0;
			int h = AdSize?.GetHeightInPixels (Context) ?? 0;
			SetMeasuredDimension (ResolveSize (w, widthMeasureSpec), ResolveSize (h, heightMeasureSpec));
		}

		protected override void OnLayout (bool changed, int l, int t, int r, int b) { }
	}
}
