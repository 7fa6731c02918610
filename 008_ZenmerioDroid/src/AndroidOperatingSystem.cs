using System;
using System.IO;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.DataLayer.UserData;
using Java.IO;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;
using Android.Widget;
using Splat;
using SQLitePCL;
using System.Threading.Tasks;
using Zenmerio.Calculator.Droid;

namespace Zenmerio.Droid
{
	/// <summary>
	/// Android implementation of the platform layer; most members answer fixed values, and the rest
	/// read device state through an Android Context found from a helper.
	/// </summary>
	public class AndroidOperatingSystem : WJOperatingSystem
	{
		public AndroidOperatingSystem()
		{
		}

		public override
			bool IsDroid()
		{
			return true;
		}

		/// <summary>
		/// An Android view tells its size only once it exists (GetNativeSize measures it), so the
		/// native views are made before their elements are laid out.
		/// </summary>
		public override
			bool CanGetHeightOfNativelySizedElementWithoutNativeElement()
		{
			return false;
		}

		public override
			FuzzyBool ExternalKeyboardIsAttached()
		{
			return FuzzyBool.False;
		}

		public override
			FuzzyBool IsMobileFuzzy()
		{
			return FuzzyBool.True;
		}

		/// <summary>
		/// Layout params are shown as "layoutParams width height"; the values may be the
		/// MatchParent or WrapContent constants rather than pixels.
		/// </summary>
		public override
			object ToDebugFriendlyObject(object debugMe, bool longForm)
		{
			if (debugMe is ViewGroup.LayoutParams)
			{
				var viewGroup = debugMe as ViewGroup.LayoutParams;
				var width = viewGroup.Width;
				var height = viewGroup.Height;
				var result = "layoutParams " + width + " " + height;
				return result;
			}
			return base.ToDebugFriendlyObject(debugMe, longForm);
		}

		public override
			float ButtonTextYFudgeFactor()
		{
			/*
			 * The text seems to be required to be drawn higher than you
			 * otherwise would manually expect in buttons.
			 */
			return -2.0f;
		}

		public override
			string GetAutosaveDirectory()
		{
			return "";
		}

		/// <summary>
		/// The front end selects cells itself only when the list does not use a scroll element.
		/// </summary>
		public override
			bool FrontEndHandlesCellSelection(IListViewModel model)
		{
			var modelUsesScrollElement = model.UseScrollElement;
			return (!modelUsesScrollElement);
		}

		public override
			OperatingSystemType OperatingSystemType
		{
			get
			{
				return OperatingSystemType.Droid;
			}
		}

		protected override
			bool DoPersistUpgradeState(String upgradeName, Boolean value)
		{
			return false;
		}

		/// <summary>
		/// Connections read their URL through Java.Net (AndroidURLConnection).
		/// </summary>
		protected override
			Zenmerio.Common.Internet.IURLConnectionFactory CreateURLConnectionFactory()
		{
			return new AndroidURLConnectionFactory();
		}

		/// <summary>
		/// The billing service (stubs/Billing) says whether the upgrade is bought; one not bought
		/// stays Maybe, as in the base, which leaves it unpaid.
		/// </summary>
		public override
			FuzzyBool GetUpgradeState(string upgradeName)
		{
			return Billing.AppStore.IsBought(upgradeName) ? FuzzyBool.True : FuzzyBool.Maybe;
		}

		public override
			String DeviceBrand()
		{
			return Android.OS.Build.Brand;
		}

		public override
			String OSName()
		{
			return "Android";
		}

		public override
			String OSVersion()
		{
			return Android.OS.Build.VERSION.Release;
		}

		public override
			String DeviceVersion()
		{
			return Android.OS.Build.Model;
		}

		public override
			String GetVersionName(AppType app, IGetNativeObject helper)
		{
			var context = GetContext(helper);
			var manager = context.PackageManager;
			var packageName = context.PackageName;
			var info = manager.GetPackageInfo(packageName, 0);
			var version = info.VersionName;
			return version;
		}

		/// <summary>
		/// Database names are relative to the app's files folder: "calculator.db" lands in files/,
		/// and "../databases/reference.db" is the reference database the start copies into
		/// databases/.
		/// </summary>
		public
			Func<string, ISQLiteConnection> GetSQLiteConnectionGetter(Android.Content.Context context)
		{
			var filesPath = context.FilesDir.AbsolutePath;
			return name => new SQLiteConnection(Path.Combine(filesPath, name));
		}

		public override BackButtonType GetBackButtonType()
		{
			return BackButtonType.NoBackButton;
		}

		public override
			bool CanContextSwitchDuringDraw()
		{
			return false;
		}

		public override
			bool IsUnhappyDrawingBlackAndWhiteTextAfterGraphics()
		{
			// Don't know this for sure! Bottom tab bar titles in test apps
			// have a black background.
			return true;
		}

		public override
			bool DoWantsCustomIconsOnListViewRows(AccessoryType accessory)
		{
			return true;
		}

		public override
			bool NeedsListViewItemHeightsBeforeRowCreation()
		{
			return false;
		}

		/// <summary>
		/// Offset is 5% of the font size, rounded; a 20pt font gives 1.
		/// </summary>
		public override
			float CursorPositioningFudgeFactor(float fontSize)
		{
			var result = (fontSize * 0.05f).RoundToFloat();
			return result;
		}

		/// <summary>
		/// The base font is 10.5% of the value that AndroidScreen stores as ScreenInch (the X dpi);
		/// at 420 dpi that gives about 44.
		/// </summary>
		public override
			float BaseFontSize()
		{
			var inch = Screen.MainScreen.ScreenInch;
			var result = inch * 0.105f;
			return result;
		}

		public override
			bool SuggestGC()
		{
			global::System.GC.Collect();
			return true;
		}

		protected override
			TextSizing CreateTextSizing()
		{
			return new AndroidTextSizing();
		}

		/// <summary>
		/// Comparing loopers works from any thread; a thread with no looper gets null, which never
		/// equals the main looper.
		/// </summary>
		public override
			bool IsMainThread()
		{
			var current = Android.OS.Looper.MyLooper();
			var main = Android.OS.Looper.MainLooper;

			var result = current == main;
			return result;
		}

		/// <summary>
		/// Tab bar icons are 32 density-independent units square; at density 2.625 that is 84
		/// pixels.
		/// </summary>
		public static
			void SetupImageMetrics(float density)
		{
			var scaled = (int)(32f * density);
			Zenmerio.Calculator.Core.ImageMetrics.TabBarIconDesiredSize = new Size(scaled, scaled);
		}

		static
			void ScreenMeasuringStartupTasks(Android.Content.Context activity)
		{
			var displayMetrics = activity.Resources.DisplayMetrics;
			var density = displayMetrics.Density;

			SetupImageMetrics(density);
		}

		public override
			Screen CreateScreen(object platformContext)
		{
			var activity = platformContext as Android.Content.Context;
			var screen = new AndroidScreen(activity);
			return screen;
		}

		public static
			void DebugLogString(String message)
		{
			// Splitting on both '\r' and '\n' turns a CRLF into an empty line in the log.
			var lines = message.Split(new[] { '\r', '\n' });
			foreach (var line in lines)
			{
				Android.Util.Log.Debug("AAA", line);
			}
		}

		public override
			void MainThreadStartup(IWindowContext mc, object platformContext)
		{
			var activity = platformContext as Android.Content.Context;
			ScreenMeasuringStartupTasks(activity);

			base.MainThreadStartup(mc, platformContext);
		}

		public override
			bool CanSwitchToMainThread(IGetNativeObject helper)
		{
			var nativeObject = helper.GetNativeObject();
			var result = (nativeObject != null);
			return result;
		}

		/// <summary>
		/// On the main thread the action runs at once; otherwise it is posted to the main looper of
		/// a Context found through the helper. It answers false only when no Context can be found,
		/// and complainOnFailure is not read here.
		/// </summary>
		public override
			bool PerformOnMainThreadImplementation(Action action, object helper, bool complainOnFailure)
		{
			bool result = false;
			if (CalculatorThreadInfo.IsMainThread())
			{
				action();
				result = true;
			}
			else
			{
				// The helper may be either an IGetNativeObject or a Context itself.
				var context = GetContext(helper as IGetNativeObject) ?? (helper as Android.Content.Context);
				if (context != null)
				{
					var asker = new Android.OS.Handler(context.MainLooper);
					result = true;
					asker.Post(action);
				}
			}

			return result;
		}

		public override
			void SlightDelay(Action action, IGetNativeObject helper)
		{
			// This Handler uses the calling thread's looper, so a thread with no looper fails
			// here; the helper is not used.
			var @delegate = new global::Android.OS.Handler();
			@delegate.PostDelayed(action, 1);
		}

		protected override
			void AnyThreadAppStartup(IWindowContext mc, object platformContext = null)
		{
			base.AnyThreadAppStartup(mc, platformContext);
			// Debug output goes to logcat under the tag "AAA", one log entry per line.
			CommonDebug.SetWriteLine(message => DebugLogString(message));
			CommonDebug.GetStackTrace = () => Environment.StackTrace;

			IBitmapLoader platformLoader = new PlatformBitmapLoader();
			Splat.BitmapLoader.Current = platformLoader;
		}

		public override
			bool CanDrawOffScreen()
		{
			return true;
		}

		/// <summary>
		/// Only one off-screen bitmap is tracked at a time; starting a second drawing replaces
		/// CacheImage before the first ends.
		/// </summary>
		public override
			GraphicsContext BeginOffscreenDrawing(Size size, bool useScreenScale)
		{
			var w = size.Width;
			var h = size.Height;

			var bmp = Android.Graphics.Bitmap.CreateBitmap(w, h, Android.Graphics.Bitmap.Config.Argb8888);
			var canvas = new BitmapReferenceCachingCanvas(bmp);

			CacheImage = bmp;
			var g = AndroidGraphics.AlternateWithCanvas(canvas);
			return g;
		}

		Android.Graphics.Bitmap CacheImage { get; set; }

		/// <summary>
		/// Returns the bitmap made by the last BeginOffscreenDrawing; g is disposed only after the
		/// image has been converted.
		/// </summary>
		public override
			IBitmap EndOffscreenDrawing(GraphicsContext g)
		{
			var cast = g as AndroidGraphics;

			var restore = AndroidGraphics.Alternate;

			IBitmap result = null;
			var image = CacheImage;
			result = image.FromNative();
			cast.Dispose();

			return result;
		}

		public override
			bool TryExpandTouchRegion(INativeElement nativeView, ThicknessF outset, bool recurseAsNeeded)
		{
			bool result = false;
			var cast = nativeView as View;
			if (nativeView != null)
			{
				result = cast.TryExpandTouchRegion(outset, recurseAsNeeded);
			}
			return result;
		}
		
		public override
			OSWidgets CreateOSWidgets()
		{
			return new AndroidWidgets();
		}

		protected override
			WJBitmapLoader CreateBitmapLoader()
		{
			return new AndroidBitmapLoader();
		}

		protected override
			PathProvider CreatePathProvider()
		{
			return new AndroidPathProvider();
		}

		/// <summary>
		/// A view's Context comes first; otherwise the native object is used if it is itself a
		/// Context. Returns null if neither holds.
		/// </summary>
		Android.Content.Context GetContext(IGetNativeObject helper)
		{
			var native = helper?.GetNativeObject();
			var nativeView = native as Android.Views.View;
			var test = nativeView?.Context;
			test = test ?? (native as Android.Content.Context);
			return test;
		}

		/// <summary>
		/// When loading, the whole file is read at once (empty text if it is missing) and handed
		/// over as preloaded data.
		/// </summary>
		public FileStore CreateFileStore(bool needToLoad)
		{
			var directoryPath = this.GetUserFacingDirectory();
			var name = "global.graphcalcglobal";
			var fileSystem = WJOperatingSystem.Current.FileSystem;
			if (needToLoad)
			{
				var fullPath = Path.Combine(directoryPath, name);
				var data = FileAdditions.ReadAllText(fullPath, "");
				return Stores.PreloadedFile(fileSystem, fullPath, data);
			}
			else
			{
				return Stores.FileFromPathComponents(fileSystem, directoryPath, name, needToLoad);
			}
		}

		IStore _FileStore { get; set; }
		object _FileStoreLock = new object();
		public IStore FileStore
		{
			get
			{
				// The store is created lazily under _FileStoreLock, so concurrent first reads
				// build only one store.
				return LockAdditions.GetOrCreate(() => _FileStore, _FileStoreLock, () => _FileStore = CreateFileStore(true));
			}
			set
			{
				_FileStore = value;
			}
		}

		public override
			IStore GetStore()
		{
			return FileStore;
		}

		/// <summary>
		/// Writes a PNG to the external storage root as graph.png, or graph2.png, graph3.png and so
		/// on until the name is free. It answers Failed when the bitmap is not a BitmapDrawable.
		/// </summary>
		public override
			Task<IVisibleResult> Save(IBitmap bitmap, IGetNativeObject helper)
		{
			var drawable = bitmap.ToNative();
			var result = VisibleResults.Failed();
			var drawableImage = drawable as BitmapDrawable;
			var bitmapImpl = drawableImage?.Bitmap;
			if (bitmapImpl.ReturningNullCheck())
			{
				var picturesDir = global::Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
				var fileType = "graph.png";
				var filePath = Path.Combine(picturesDir, fileType);
				var file = new Java.IO.File(filePath);
				int suffix = 2;
				while (file.Exists())
				{
					file.Dispose();
					fileType = string.Format("graph{0}.png", suffix);
					filePath = Path.Combine(picturesDir, fileType);
					file = new Java.IO.File(filePath);
					suffix++;
				}
				{
					var stream = new FileStream(filePath, System.IO.FileMode.Create);
					bitmapImpl.Compress(global::Android.Graphics.Bitmap.CompressFormat.Png, 100, stream);
					stream.Close();
				}
				result = VisibleResults.TextWithHint(() => "Saved to", () => filePath, true);
			}

			return Task.FromResult<IVisibleResult>(result);
		}

		Android.Content.ClipboardManager GetClipboardManager(IGetNativeObject helper)
		{
			var context = GetContext(helper);
			var result = context?.GetSystemService(global::Android.Content.Context.ClipboardService) as global::Android.Content.ClipboardManager;
			return result;
		}

		/// <summary>
		/// Any exception while reading the clipboard is swallowed, and the result is then null.
		/// </summary>
		public override async
			Task<string> GetCopyPasteBufferContents(IGetNativeObject helper)
		{
			string result = null;
			try
			{
				var clipboard = GetClipboardManager(helper);
				var clip = clipboard?.PrimaryClip;
				if (clip.ItemCount > 0)
				{
					var textItem = clip?.GetItemAt(0);
					var context = GetContext(helper);
					if (textItem != null && context != null)
					{
						result = textItem.CoerceToText(context);
					}
				}
			}
			catch (global::System.Exception e)
			{
				e.Ignore();
			}
			return await Task.FromResult(result);
		}

		public override
			bool SetCopyPasteBufferContents(string text, IGetNativeObject helper)
		{
			var result = false;
			var clipboardManager = GetClipboardManager(helper);
			if (clipboardManager.ReturningNullCheck())
			{
				global::Android.Content.ClipData clip = global::Android.Content.ClipData.NewPlainText("math", text);
				clipboardManager.PrimaryClip = clip;
				result = true;
			}

			return result;
		}

		/// <summary>
		/// A long press of 1.5 seconds within 0.4 cm reports only once it has ended.
		/// </summary>
		public override
			IGestureRecognizer CreateCopyPasteRecognizer(IGestureRecognizerListener listener)
		{
			var minRadius = Screen.MainScreen.ScreenCM(0.4f, true);
			var recognizer = new LongPressGestureRecognizer(listener, 1500, true, minRadius);
			recognizer.ShouldNotify =
				(gestureRecognizer) =>
				{
					return (gestureRecognizer.State == GestureRecognizerState.Fired);
				};
			return recognizer;
		}

		public override
			IWindow GetWindow(IGetNativeObject helper)
		{
			return Screen.MainScreen.SharedFullScreenWindow();
		}

		public override
			T IOSMacDroidWindowsTest<T>(T iosValue, T macValue, T droidValue, T windowsValue, T testValue)
		{
			return droidValue;
		}

		public override
			bool CanReadFilesSynchronously()
		{
			return true;
		}
	}
}
