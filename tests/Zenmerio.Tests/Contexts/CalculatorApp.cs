using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Util;
using AndroidSystem;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Droid;
using Zenmerio.Calculator.ReferenceResources;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Contexts;
using Zenmerio.Droid;
using Zenmerio.Model.Export;

namespace Zenmerio.Tests.Contexts {
	/// <summary>
	/// An app of the family started as AndroidStartupTasks.AppSetup starts it (without its once-per-process
	/// guard), on a phone whose data lives in a fresh folder (or in dataRoot, to start it again on the
	/// data of an earlier start); gives the main window context.
	/// </summary>
	public sealed class CalculatorApp : IDisposable {
		public CalculatorApp(string packageName = "com.zenmerio.freegraphingcalculator", string dataRoot = null) {
			Android.OS.Looper.PrepareMainLooper();
			DataRoot = dataRoot ?? Path.Combine(Path.GetTempPath(), "zenmerio-contexts-" + Guid.NewGuid().ToString("N"));
			var assets = ReferenceAsset.Ensure(Path.Combine(AppContext.BaseDirectory, "assets"));
			var context = new ContextImpl(packageName, Device.VersionName, DisplayMetrics.ForScreen(1080, 1920, Device.ScreenDpi), assets, DataRoot);
			context.Resources.PutString(Device.AdTextStringId, "%APPNAME%");
			var opSys = new AndroidOperatingSystem();
			var appType = AndroidStartupTasks.GetAppType(context);
			var app = AndroidStartupTasks.GetPlatformApp(appType);
			CoreStartupTasks.PreStartup(opSys, appType, app, context);
			CalculatorSQLiteHelper.ConnectionGetter = opSys.GetSQLiteConnectionGetter(context);
			appType.SetVersionName(AndroidApp.VersionName(context));
			var screenMetadata = app.GetDefaultScreenElementMetadata();
			var store = app.CreateAutosaveStore(0);
			Window = app.CreateMainContext(store, store, null, null);
			AppEnvironment.Startup(opSys, appType, app, Window, screenMetadata, context);
			// The window is shown once its stores have loaded (SynchronizerSaysReady), as the main looper runs.
			Settle(() => ((CalculatorWindowContext)Window).GetWindowModel().GetSettingsViaWM().HaveLoaded);
			Instrumentation = new Instrumentation(context);
			Activity = Instrumentation.NewActivity(() => new Activity());
			Instrumentation.Launch(Activity);
			// The app's statics now belong to this package: a later in-process start sets the app up
			// again, as a new process would.
			NewProcess();
		}

		/// <summary>
		/// The start sets the app up once per process (AndroidStartupTasks) and reads the installed reference
		/// packages once: the next start in this process is set up as a new process's.
		/// </summary>
		public static void NewProcess() {
			typeof(AndroidStartupTasks).GetField("_FirstCreation", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
			foreach (var list in new[] { nameof(ReferenceModel.KnownMetas), nameof(ReferenceModel.DeletedMetas) })
				typeof(ReferenceModel).GetProperty(list).SetValue(null, new System.Collections.Generic.List<Zenmerio.Model.ReferenceEditor.ReferenceMetaModel>());
			// Nor the store's package list, which a new process has not fetched yet.
			ReferenceModel.MetasAvailableForDownload = null;
			MathrefDownloadModel.LastUpdateDateTime = default(DateTime);
		}

		/// <summary>The reference root keeps the paid rows the first start found bought; a new process reads it again.</summary>
		public static void ForgetReferenceRoot() =>
			typeof(ExportSubjectModels).GetProperty("_GlobalRoot", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

		/// <summary>Runs the main looper, as the app's own thread does, until done() holds (at most 5 s).</summary>
		public static void Settle(Func<bool> done) {
			for (int i = 0; i < 250 && !done(); i++) {
				Android.OS.Looper.MainLooper.RunUntilIdle();
				System.Threading.Thread.Sleep(20);
			}
		}

		public Instrumentation Instrumentation { get; }
		public Activity Activity { get; }

		/// <summary>Shows the screen's element in the activity, with its native views, as a screen's fragment does.</summary>
		public TScreen Show<TScreen>(TScreen screen) where TScreen : IScreenContext {
			var layout = new AndroidScreenContextElementContainerLayout(Activity, screen);
			Activity.SetContentView(layout);
			layout.CreateContentView(screen.GetContentElement(), new SizeF(1080, 1700), true);
			return screen;
		}

		/// <summary>Shows the root screen of the window's tab with that title.</summary>
		public IScreenContext RootOf(string tab) {
			var window = (ITabbedWindowContext)Window;
			return Show(window.GetTabContext().Tabs.Single(t => t.DisplayString == tab).GetRootContext(window));
		}

		/// <summary>Presses the keys on the screen, as the keypad sends them.</summary>
		public static void Press(IActionContext screen, params string[] keys) {
			foreach (var key in keys)
				screen.FireAction(new KeyAction(key), null);
		}

		public string DataRoot { get; }
		public IWindowContext Window { get; }

		public void Dispose() {
			if (Directory.Exists(DataRoot))
				Directory.Delete(DataRoot, true);
		}
	}
}
