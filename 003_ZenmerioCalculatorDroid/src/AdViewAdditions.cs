/*
 * Builds smart-banner ad views and adds extension helpers for loading an ad and measuring the
 * banner in pixels. Create assigns the text ad unit, LoadTestAd then sends a request with no extra
 * settings, and the two size helpers convert the view's AdSize using the view's own Context.
 */
using System.Diagnostics;
using Android.Content;
using Android.Gms.Ads;

namespace Zenmerio.Calculator.Droid
{
    public static class AdViewAdditions
    {
        private const string _ImageAdUnitID = "YOUR_IMAGE_AD_UNIT_ID";
        private const string _TextAdUnitID = "YOUR_TEXT_AD_UNIT_ID";

        public static AdView Create(Context context)
        {
            return new AdView(context)
                {
                    AdSize = AdSize.SmartBanner,
                    AdUnitId = _TextAdUnitID
                };
        }

        /// <summary>
        /// The Conditional attribute makes the compiler drop every call to this method unless DEBUG
        /// is defined, so release builds register no test devices.
        /// </summary>
        [Conditional("DEBUG")]
        public static void AddTestDevices(this AdRequest.Builder builder)
        {
            builder.AddTestDevice(AdRequest.DeviceIdEmulator);
            builder.AddTestDevice("YOUR_TEST_DEVICE_ID_1");
            builder.AddTestDevice("YOUR_TEST_DEVICE_ID_2");
        }

        public static void LoadTestAd(this AdView adView)
        {
            var builder = new AdRequest.Builder();
            var request = builder.Build();
            adView.LoadAd(request);
        }

        /// <summary>
        /// The pixel width depends on the device screen, so it is resolved from the view's Context
        /// at call time rather than stored.
        /// </summary>
        public static int AdWidthInPixels(this AdView This)
        {
            var size = This.AdSize;
            var context = This.Context;

            var result = size.GetWidthInPixels(context);
            return result;
        }

        public static int AdHeightInPixels(this AdView This)
        {
            var size = This.AdSize;
            var context = This.Context;

            var result = size.GetHeightInPixels(context);
            return result;
        }
    }
}
