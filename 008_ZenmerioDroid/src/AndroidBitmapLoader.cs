/*
 * Decodes image streams into Splat bitmaps for the shared loader using Android's BitmapFactory. It
 * reports loading as possible for every style and prefers synchronous loading.
 */
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Zenmerio.Common;
using Splat;

namespace Zenmerio.Droid
{
	public class AndroidBitmapLoader : WJBitmapLoader
	{
		public override bool CanLoadBitmap( BitmapLoadStyle style ) => true;
		
		public override IBitmap BitmapFromStream( Stream sourceStream )
		{
			var image = BitmapFactory.DecodeStream( sourceStream );
			var splatBitmap = image.FromNative();
			
			return splatBitmap;
		}
		
		public override BitmapLoadStyle GetPreferedLoadStyle() => BitmapLoadStyle.Synchronous;
	}
}
