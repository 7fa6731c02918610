/*
 * Reports screen metrics taken from the given context's display metrics. They are read once at
 * construction, so later display changes don't update them. ScreenInch holds the horizontal dots
 * per inch, and PixelSize holds the width and height in pixels.
 */
using System.Drawing;
using Android.Content;
using Android.Util;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Calculator.Droid
{
    class AndroidScreen : Screen
    {
        public AndroidScreen(Context activity) {
            var displayMetrics = activity.Resources.DisplayMetrics;
            _ScreenInch = displayMetrics.Xdpi;
            _PixelSize = new Size(displayMetrics.WidthPixels, displayMetrics.HeightPixels);
        }

        private float _ScreenInch { get; set; }
        public override float ScreenInch {
            get {
                var answer = _ScreenInch;
                return answer;
            }
        }

        private Size _PixelSize { get; set; }

        public override Size PixelSize {
            get { 
                var answer = _PixelSize;
                return answer;
            }
        }

        public override bool IsTest() {
            return false;
        }
    }
}
