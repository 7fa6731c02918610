// Stand-in for the Android bitmap part of Splat's drawing library (Splat.Drawing for Xamarin.Android,
// which no registry here serves): IBitmap to an Android Drawable and back, and the platform bitmap
// loader. It needs Splat's IBitmap/IBitmapLoader, which only the Splat stand-in (stubs/Splat) declares:
// Android.csproj leaves this file out until it references that project.
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Splat
{
	/// <summary>An IBitmap over an Android bitmap drawable.</summary>
	sealed class AndroidBitmap : IBitmap
	{
		public AndroidBitmap (BitmapDrawable inner) { Inner = inner; }

		public BitmapDrawable Inner { get; }
		public float Width => Inner.Bitmap.Width;
		public float Height => Inner.Bitmap.Height;

		/// <summary>Only PNG can be written (the stand-in's Bitmap.Compress writes PNG).</summary>
		public Task Save (CompressedBitmapFormat format, float quality, Stream target)
		{
			if (format != CompressedBitmapFormat.Png)
				throw new NotSupportedException (format + " is not written by the stand-in");
			return Task.Run (() => Inner.Bitmap.Compress (Bitmap.CompressFormat.Png, (int)(quality * 100), target));
		}
	}

	public static class BitmapMixins
	{
		public static Drawable ToNative (this IBitmap value) => ((AndroidBitmap)value).Inner;

		public static IBitmap FromNative (this Bitmap value, bool copy = false)
			=> new AndroidBitmap (new BitmapDrawable (copy ? Bitmap.CreateScaledBitmap (value, value.Width, value.Height, false) : value));
	}

	/// <summary>Decodes with BitmapFactory, scaled to the desired size where one is given.</summary>
	public class PlatformBitmapLoader : IBitmapLoader
	{
		public Task<IBitmap> Load (Stream sourceStream, float? desiredWidth, float? desiredHeight)
		{
			return Task.Run (() => {
				var bitmap = BitmapFactory.DecodeStream (sourceStream) ?? throw new IOException ("Failed to load bitmap from source stream");
				if (desiredWidth != null || desiredHeight != null) {
					int w = (int)(desiredWidth ?? bitmap.Width * desiredHeight.Value / bitmap.Height);
					int h = (int)(desiredHeight ?? bitmap.Height * desiredWidth.Value / bitmap.Width);
					bitmap = Bitmap.CreateScaledBitmap (bitmap, w, h, true);
				}
				return (IBitmap)new AndroidBitmap (new BitmapDrawable (bitmap));
			});
		}
	}
}
