/*
 * Answers the shared operating-system questions for Android: device and version strings, platform
 * quirks as fixed flags, font and image metrics, thread checks and off-screen drawing. Main-thread
 * startup measures the screen and sets icon sizes before the base startup runs. Any-thread startup
 * routes debug output to the Android log and installs the bitmap loader. BeginOffscreenDrawing and
 * EndOffscreenDrawing form a pair: the first wraps a new bitmap in a canvas and graphics context,
 * and the second unwraps that same chain to hand the bitmap back.
 */
using System;
using System.Drawing;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using SQLitePCL;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;


using Splat;

namespace Zenmerio.Calculator.Droid
{
	public class AndroidOperatingSystem : Zenmerio.Common.OperatingSystem
	{
		public AndroidOperatingSystem ()
		{
		}

		public override bool IsDroid(){
			return true;
		}

		public override float ButtonTextYFudgeFactor ()
		{
			return -2.0f;
		}

		public override bool FrontEndHandlesCellSelection (ListViewSectionModel model)
		{
            // Android handles cell selection itself except when the model uses a scroll element.
            bool val = !(model.UseScrollElement);
			return val;
		}

		public override string DeviceBrand ()
		{
			return Build.Brand;
		}

		public override string OSName ()
		{
			return "Android";
		}

		public override string OSVersion ()
		{
			return Build.VERSION.Release;
		}

		public override string DeviceVersion ()
		{
			return Build.Model;
		}

		public override Func<String, ISQLiteConnection> GetSQLiteConnectionGetter(){
			return DefaultSQLiteConnectionGetter;
		}

		public override bool NeedsOnScreenBackButton ()
		{
			return false;
		}

		public override bool CanContextSwitchDuringDraw ()
		{
			return false;
		}

		public override bool HasTwoWayScrollViews ()
		{
			return false;
		}

		public override bool IsUnhappyDrawingBlackAndWhiteTextAfterGraphics(){
			return true;
		}

		public override bool WantsCustomIconsOnListViewRows ()
		{
			return true;
		}

		public override bool NeedsListViewItemHeightsBeforeRowCreation ()
		{
			return false;
		}

		public override float CursorPositioningFudgeFactor (float fontSize)
		{
			// Five percent of the font size: 44.1 gives 2.205 before RoundToFloat.
			var val = (fontSize * 0.05f).RoundToFloat();
			return val;
		}

		public override float BaseFontSize ()
		{
            // The base font is 0.105 inch, in pixels (ScreenInch is an inch's length in pixels). For
            // example, 420 pixels per inch gives 44.1.
            float val = Screen.MainScreen.ScreenInch * 0.1050f;
			return val;
		}

		public override bool SuggestGC ()
		{
			System.GC.Collect ();
			return true;
		}

		protected override TextSizing CreateTextSizing ()
		{
			var textSizing = new AndroidTextSizing ();
			return textSizing;
		}

		public override bool IsMainThread ()
		{
			// MyLooper is null on a thread without a looper, which compares unequal to the main
			// looper and so answers false.
			var myLooper = Looper.MyLooper ();
			var mainLooper = Looper.MainLooper;
			var val = myLooper == mainLooper;
			return val;
		}

		public static void SetupImageMetrics (float density)
		{
			// 32 pixels per density unit, truncated: density 2.625 gives 84 and density 1.5 gives
			// 48; icons are square.
			var rowHeight = (int)(32.0f*density);

			Zenmerio.Common.ImageMetrics.TabBarIconDesiredSize = new Size (rowHeight, rowHeight);
		}

		static void ScreenMeasuringStartupTasks(Context activity){
            AndroidScreen screen = new AndroidScreen(activity);
			Screen.MainScreen = screen;
			var metrics = activity.Resources.DisplayMetrics;
            float density = metrics.Density;
			SetupImageMetrics (density);
		}

		public static void DebugLogString(string message){
			// Each line is logged on its own; a CR LF pair splits into two pieces, so it adds an
			// empty log line between them.
			var lines = message.Split (new char[] { '\r', '\n' });
			foreach (var line in lines) {
				Android.Util.Log.Debug ("AAA", line);
			}
		}

		public override void MainThreadStartup (IMainContext mc, object platformContext)
		{
			var activity = platformContext as Context;
			// Runs before the base startup, so Screen.MainScreen and the icon size are set by the
			// time the base startup runs.
			ScreenMeasuringStartupTasks (activity);
			base.MainThreadStartup (mc, platformContext);
		}

		protected override void AnyThreadAppStartup (IMainContext mc, object platformContext = null)
		{
			base.AnyThreadAppStartup (mc, platformContext);
			CommonDebug.SetWriteLine (s => DebugLogString (s));
			CommonDebug.GetStackTrace = () => System.Environment.StackTrace;
			Splat.IBitmapLoader bitmapLoader = new Splat.PlatformBitmapLoader ();
			BitmapLoader.Current = bitmapLoader;
		}

		public override bool CanDrawOffScreen ()
		{
			return true;
		}

		public override GraphicsContext BeginOffscreenDrawing (Size size)
		{
			var width = size.Width;
			var height = size.Height;
			// ARGB 8888 keeps an alpha channel, so the off-screen image can be transparent.
			var bitmap = Android.Graphics.Bitmap.CreateBitmap (width, height, Bitmap.Config.Argb8888);
			var canvas = new BitmapReferenceCachingCanvas (bitmap);
			var graphics = new AndroidGraphics (canvas);
			return graphics;
		}

		public override IBitmap EndOffscreenDrawing (GraphicsContext g)
		{
			var graphics = g as AndroidGraphics;
			Splat.IBitmap val = null;
			// Only a context made by BeginOffscreenDrawing yields a bitmap; any other context
			// returns null.
			if (graphics != null) {
				var imp = graphics.InnerContext as AndroidGraphicsImplementation;
				if (imp != null) {
					var canvas = imp.GetCanvas ();
					var cr = canvas as BitmapReferenceCachingCanvas;
					var droidBitmap = cr.MyBitmap;
					val = droidBitmap.FromNative (false);
				}
			}
			return val;
		}

		public override bool TryExpandTouchRegion (INativeElement nativeView, ThicknessF outset, bool recurseAsNeeded)
		{
			bool val = false;
			var androidView = nativeView as Android.Views.View;
			// A null element answers false.
			if (nativeView != null) {
				val = androidView.TryExpandTouchRegion (outset, recurseAsNeeded);
			}
			return val;
		}

	}
}
