// Plays the Android system's part for one installed package of the app, on the Android stand-in
// (stubs/Android): it reads the app's manifest entries (the [Application] class and the launcher
// [Activity], as the build writes them into AndroidManifest.xml), creates the Application with the
// package name, calls OnCreate, starts the launcher activity through its lifecycle on a phone-sized
// screen, and then takes commands from standard input, printing the screen after each:
//   tap <text> | tap <x> <y> | longtap <text> | drag <x1> <y1> <x2> <y2> | pinch <x> <y> <factor> |
//   type <text> | enter | wait <ms> | tab <title> | back | screen | quit
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace AndroidSystem
{
	public static class Program
	{
		public static int Main (string [] args)
		{
			if (args.Length != 1) {
				Console.Error.WriteLine ("usage: dotnet run --project stubs/AndroidSystem -- <package name>");
				return 2;
			}
			// ANDROID_LOG=1 echoes the system log (the app's debug lines, uncaught exceptions) to standard error.
			Log.Echo = System.Environment.GetEnvironmentVariable ("ANDROID_LOG") == "1";
			try {
				var device = Device.Start (args [0]);
				device.PrintScreen (Console.Out);
				var exitCode = device.Run (Console.In, Console.Out);
				// As on a phone, the process outlives the activity: the work the app started as it left (its saves) ends first.
				for (int i = 0; i < 250 && (System.Threading.ThreadPool.PendingWorkItemCount > 0 || BusyWorkers () > 0); i++)
					System.Threading.Thread.Sleep (20);
				return exitCode;
			} catch (AppNotRunnableException e) {
				Console.Error.WriteLine (e.Message);
				return 1;
			}
		}

		static int BusyWorkers ()
		{
			System.Threading.ThreadPool.GetMaxThreads (out var max, out _);
			System.Threading.ThreadPool.GetAvailableThreads (out var available, out _);
			return max - available;
		}
	}

	/// <summary>The app cannot start: a piece of it is missing or it crashed while starting.</summary>
	public class AppNotRunnableException : Exception
	{
		public AppNotRunnableException (string message, Exception inner = null) : base (message, inner) { }
	}

	/// <summary>One phone running one package: its Application, its launcher activity and the windows on the screen.</summary>
	public sealed class Device
	{
		public const int ScreenWidth = 1080;
		public const int ScreenHeight = 1920;
		public const int ScreenDpi = 420;
		public const string VersionName = "1.0";

		/// <summary>The string resource the calculator family reads as its ad text (AndroidCalculatorFamilyApp).</summary>
		public const int AdTextStringId = 2131034165;

		Device (Instrumentation instrumentation, Activity activity)
		{
			Instrumentation = instrumentation;
			Activity = activity;
		}

		public Instrumentation Instrumentation { get; }
		public Activity Activity { get; }

		/// <summary>The package's manifest entries: the assembly holding the app (Zenmerio.Droid).</summary>
		public static Assembly AppAssembly => typeof (Zenmerio.Droid.ActivityExtensions).Assembly;

		/// <summary>Installs the package on a 1080x1920 screen at 420 dpi, creates its Application and launches its launcher activity.</summary>
		public static Device Start (string packageName, string dataRoot = null)
		{
			var applicationType = FindComponent (typeof (Android.App.Application), t => t.GetCustomAttribute<ApplicationAttribute> () != null, "Application class ([Application]), 003 Application.cs");
			var activityType = FindComponent (typeof (Activity), t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true, "launcher activity ([Activity(MainLauncher = true)]), 003 MainTabActivity.cs");
			return Start (packageName, applicationType, activityType, dataRoot);
		}

		/// <summary>Starts the package with the given Application and launcher activity classes.</summary>
		public static Device Start (string packageName, Type applicationType, Type activityType, string dataRoot = null)
		{
			Looper.PrepareMainLooper ();
			var metrics = DisplayMetrics.ForScreen (ScreenWidth, ScreenHeight, ScreenDpi);
			var assets = ReferenceAsset.Ensure (System.IO.Path.Combine (AppContext.BaseDirectory, "assets"));
			var context = new ContextImpl (packageName, VersionName, metrics, assets, dataRoot);
			context.Resources.PutString (AdTextStringId, "%APPNAME%");
			var instrumentation = new Instrumentation (context);

			var app = instrumentation.NewApplication (() => (Android.App.Application)Activator.CreateInstance (applicationType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer));
			Guard ("Application.OnCreate", () => instrumentation.CallApplicationOnCreate (app));
			var activity = instrumentation.NewActivity (() => (Activity)Activator.CreateInstance (activityType));
			Guard (activityType.Name + " start", () => instrumentation.Launch (activity));
			var device = new Device (instrumentation, activity);
			device.Settle ();
			return device;
		}

		static Type FindComponent (Type baseType, Func<Type, bool> declared, string what)
		{
			var type = AppAssembly.GetTypes ().FirstOrDefault (t => baseType.IsAssignableFrom (t) && !t.IsAbstract && declared (t));
			if (type == null)
				throw new AppNotRunnableException ("The app cannot start: Zenmerio.Droid holds no " + what + " is still out of the build (Zenmerio.Droid/Excluded.props).");
			return type;
		}

		/// <summary>An exception escaping the app goes to its unhandled-exception hook; unhandled there, the app is gone.</summary>
		static void Guard (string step, Action action)
		{
			try {
				action ();
			} catch (Exception e) when (!(e is AppNotRunnableException)) {
				Log.Debug ("AndroidRuntime", "Uncaught in " + step + ": " + e);
				if (!AndroidEnvironment.RaiseThrowable (e))
					throw new AppNotRunnableException ("The app crashed in " + step + ": " + e, e);
			}
		}

		/// <summary>Runs the main looper until it and the app's background work are quiet.</summary>
		public void Settle ()
		{
			for (int round = 0; round < 50; round++) {
				var ran = 0;
				Guard ("the main looper", () => ran = Looper.MainLooper.RunUntilIdle ());
				if (ran == 0) {
					System.Threading.Thread.Sleep (20);
					if (Looper.MainLooper.PendingCount == 0)
						break;
				}
			}
		}

		/// <summary>The topmost window: the last dialog shown, else the activity's.</summary>
		public ViewRootImpl Window => AlertDialog.Showing.LastOrDefault ()?.WindowRoot ?? Activity.WindowRoot;

		/// <summary>What the topmost window shows now.</summary>
		public Canvas Frame {
			get {
				Settle ();
				var window = Window;
				if (window == null)
					return null;
				return window.LastFrame ?? window.PerformTraversals ();
			}
		}

		/// <summary>The texts on the screen, top to bottom, each with the centre of its bounds.</summary>
		public void PrintScreen (TextWriter output)
		{
			var frame = Frame;
			output.WriteLine ("--- screen ---");
			if (frame != null)
				foreach (var op in frame.Texts)
					output.WriteLine (string.Format (CultureInfo.InvariantCulture, "{0,-24} @ {1:0},{2:0}", op.Text, (op.Bounds.Left + op.Bounds.Right) / 2, (op.Bounds.Top + op.Bounds.Bottom) / 2));
			output.WriteLine ("---");
		}

		/// <summary>Reads commands until quit or the end of input; answers the exit code.</summary>
		public int Run (TextReader input, TextWriter output)
		{
			string line;
			while ((line = input.ReadLine ()) != null) {
				line = line.Trim ();
				if (line.Length == 0)
					continue;
				if (line == "quit") {
					Quit ();
					return 0;
				}
				try {
					var message = Step (line);
					if (message != null)
						output.WriteLine (message);
				} catch (AppNotRunnableException e) {
					output.WriteLine (e.Message);
					return 1;
				}
				if (Activity.IsFinishing) {
					output.WriteLine ("The app finished.");
					Quit ();
					return 0;
				}
				PrintScreen (output);
			}
			Quit ();
			return 0;
		}

		/// <summary>Does one command; answers a message when it could not.</summary>
		public string Step (string line)
		{
			var space = line.IndexOf (' ');
			var command = space < 0 ? line : line.Substring (0, space);
			var rest = space < 0 ? "" : line.Substring (space + 1).Trim ();
			switch (command) {
			case "screen":
				return null;
			case "back":
				Guard ("back", () => Activity.OnBackPressed ());
				return null;
			case "tap":
			case "longtap":
				var parts = rest.Split (' ', StringSplitOptions.RemoveEmptyEntries);
				if (command == "tap" && parts.Length == 2 && float.TryParse (parts [0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x) && float.TryParse (parts [1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
					return Tap (x, y, false);
				var op = FindText (rest);
				if (op == null)
					return "No text \"" + rest + "\" on the screen.";
				return Tap ((op.Bounds.Left + op.Bounds.Right) / 2, (op.Bounds.Top + op.Bounds.Bottom) / 2, command == "longtap");
			case "drag":
			case "pinch":
				var numbers = rest.Split (' ', StringSplitOptions.RemoveEmptyEntries).Select (p => float.TryParse (p, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : float.NaN).ToArray ();
				if (numbers.Length != (command == "drag" ? 4 : 3) || numbers.Any (float.IsNaN))
					return command == "drag" ? "drag <x1> <y1> <x2> <y2>" : "pinch <x> <y> <factor>";
				var gestureWindow = Window;
				if (command == "drag")
					Guard ("a drag", () => gestureWindow.Drag (numbers [0], numbers [1], numbers [2], numbers [3]));
				else
					Guard ("a pinch", () => gestureWindow.Pinch (numbers [0], numbers [1], numbers [2]));
				return null;
			case "type":
			case "enter":
			case "delete":
				var keyboard = (InputMethodManager)Activity.GetSystemService (Context.InputMethodService);
				if (!keyboard.IsSoftInputShown || keyboard.Connection == null)
					return "No keyboard on the screen: tap a field first.";
				Guard (command, () => {
					if (command == "type")
						keyboard.CommitText (rest);
					else if (command == "delete")
						keyboard.Connection.DeleteSurroundingText (1, 0);
					else
						keyboard.PerformEditorAction ();
				});
				return null;
			case "wait":
				if (!long.TryParse (rest, NumberStyles.Integer, CultureInfo.InvariantCulture, out var millis) || millis < 0)
					return "wait <ms>";
				Guard ("the main looper", () => Looper.MainLooper.RunFor (millis));
				return null;
			case "tab":
				var bar = Activity.ActionBar;
				var tab = Enumerable.Range (0, bar.TabCount).Select (bar.GetTabAt).FirstOrDefault (t => t.Tag?.ToString () == rest || t.Text == rest);
				if (tab == null)
					return "No tab \"" + rest + "\".";
				Guard ("tab " + rest, () => tab.Select ());
				return null;
			default:
				return "Commands: tap <text>, tap <x> <y>, longtap <text>, drag <x1> <y1> <x2> <y2>, pinch <x> <y> <factor>, type <text>, enter, delete, wait <ms>, tab <title>, back, screen, quit.";
			}
		}

		string Tap (float x, float y, bool longTap)
		{
			var window = Window;
			Guard ("a tap", () => window.Tap (x, y, longTap));
			return null;
		}

		/// <summary>The drawn text equal to the given one; of several, the lowest on the screen (a key below its echo in the display).</summary>
		DrawOp FindText (string text)
		{
			var frame = Frame;
			var texts = frame?.Texts.ToList () ?? new System.Collections.Generic.List<DrawOp> ();
			return texts.LastOrDefault (o => o.Text == text) ?? texts.LastOrDefault (o => o.Text.Trim () == text);
		}

		/// <summary>The activity leaves the screen: paused, stopped and destroyed.</summary>
		public void Quit ()
		{
			if (Activity.IsDestroyed)
				return;
			Instrumentation.CallActivityOnPause (Activity);
			Instrumentation.CallActivityOnStop (Activity);
			Instrumentation.CallActivityOnDestroy (Activity);
		}
	}
}
