// Stand-in for the Android conversions of Splat's drawing library (Splat.Drawing for Xamarin.Android,
// which no registry here serves): System.Drawing colours, rectangles, points and sizes to and from
// Android.Graphics. The bitmap conversions (IBitmap to Drawable and back) are not here: they need
// Splat's IBitmap, which no package here serves either.
using System.Drawing;

namespace Splat
{
	public static class ColorExtensions
	{
		public static Android.Graphics.Color ToNative (this System.Drawing.Color value) => new Android.Graphics.Color (value.R, value.G, value.B, value.A);

		public static System.Drawing.Color FromNative (this Android.Graphics.Color value) => System.Drawing.Color.FromArgb (value.A, value.R, value.G, value.B);
	}

	public static class RectangleExtensions
	{
		public static Android.Graphics.Rect ToNative (this Rectangle value) => new Android.Graphics.Rect (value.Left, value.Top, value.Right, value.Bottom);

		public static Android.Graphics.RectF ToNative (this RectangleF value) => new Android.Graphics.RectF (value.Left, value.Top, value.Right, value.Bottom);

		public static Rectangle FromNative (this Android.Graphics.Rect value) => new Rectangle (value.Left, value.Top, value.Width (), value.Height ());

		public static RectangleF FromNative (this Android.Graphics.RectF value) => new RectangleF (value.Left, value.Top, value.Width (), value.Height ());
	}
}
