/*
 * Screen built once from a context's display metrics. ScreenInch holds Xdpi, the horizontal pixels
 * per inch, and PixelSize holds the display's width and height in pixels. Both values are fixed at
 * construction and never change afterwards.
 */
using System;
using System.Drawing;
using Android.Content;
using Android.OS;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Droid
{
	class AndroidScreen:
		Screen
	{
		public AndroidScreen(Android.Content.Context activity)
		{
			var displayMetrics = activity.Resources.DisplayMetrics;

			var screenInch = displayMetrics.Xdpi;
			_ScreenInch = screenInch;

			var widthPixels = displayMetrics.WidthPixels;
			var heightPixels = displayMetrics.HeightPixels;
			var ps = new Size(widthPixels, heightPixels);
			_PixelSize = ps;

			// Math.Round puts the value in whole pixels per inch, so 420.1 logs as 420.
			CommonDebug.LogColoredOnce(LogDebugColor.Software, this, "inch", Math.Round(screenInch));
		}

		public override
			bool LikelyToHaveMultipleWindows
		{
			get
			{
				return false;
			}
		}

		float _ScreenInch { get; set; }
		public override
			float ScreenInch
		{
			get
			{
				var result = _ScreenInch;
				return result;
			}
		}

		Size _PixelSize { get; set; }
		public override
			Size PixelSize
		{
			get
			{
				var result = _PixelSize;
				return result;
			}
		}

		public override
			bool IsTest()
		{
			return false;
		}
	}
}
