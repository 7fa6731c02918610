/*
 * A Canvas that keeps a reference to the bitmap it draws into, exposed through MyBitmap, which can
 * be replaced later.
 */
using Android.Graphics;
using Android.OS;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Droid
{
    public class BitmapReferenceCachingCanvas : Canvas
    {
        public BitmapReferenceCachingCanvas(Bitmap bitmap) : base(bitmap)
        {
            MyBitmap = bitmap;
        }
        public Bitmap MyBitmap
        {
            get;
            set;
        }
    }
}
