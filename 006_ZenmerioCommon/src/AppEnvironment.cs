using Zenmerio.Calculator.Core;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common
{
	/// <summary>
	/// What the app runs on and as: set once at startup by the platform, then read everywhere.
	/// </summary>
	public static class AppEnvironment
	{
		public static WJOperatingSystem OperatingSystem { get; set; }

		public static AppType AppType { get; set; }

		public static IPlatformApp PlatformApp { get; set; }

		/// <summary>
		/// The platform's HTML helpers for the web screens.
		/// </summary>
		public static HTMLFunctions Html { get; set; }

		/// <summary>
		/// The main window context given at startup.
		/// </summary>
		public static IWindowContext MainContext { get; private set; }

		static ScreenElementMetadata _DefaultScreenElementMetadata;

		/// <summary>
		/// The bars a screen gets unless it asks for others: what startup gave, otherwise what the
		/// platform app answers when first asked.
		/// </summary>
		public static ScreenElementMetadata DefaultScreenElementMetadata
		{
			get
			{
				if (_DefaultScreenElementMetadata == null)
				{
					_DefaultScreenElementMetadata = PlatformApp?.GetDefaultScreenElementMetadata();
				}
				return _DefaultScreenElementMetadata;
			}
			set
			{
				_DefaultScreenElementMetadata = value;
			}
		}

		/// <summary>
		/// A push or pop repeated by the same sender within this time (a double tap) is dropped.
		/// </summary>
		public static long RepeatNavigationMilliseconds { get; set; } = 500;

		/// <summary>
		/// The calculator keeps at most this many history entries.
		/// </summary>
		public static int MaxDisplayHistorySize { get; set; } = 100;

		/// <summary>
		/// A system that is not surely mobile is a computer; a mobile screen of 7 inches or more
		/// across is a tablet, a smaller one a phone.
		/// </summary>
		public static ScreenType GetScreenType()
		{
			if (!(OperatingSystem ?? WJOperatingSystem.Current).IsDefinitelyMobile())
			{
				return ScreenType.Computer;
			}
			return Screen.MainScreen.InchesDiagonal >= 7 ? ScreenType.Tablet : ScreenType.Phone;
		}

		/// <summary>
		/// Sets the statics, so that everything after may read them.
		/// </summary>
		public static void PreStartup(WJOperatingSystem os, AppType app, IPlatformApp platformApp, object platformContext)
		{
			CommonDebug.LogTagged(DebugTags.Startup, "PreStartup", app);
			OperatingSystem = os;
			WJOperatingSystem.Current = os;
			ExceptionAdditions.OSExceptionHandler = os.HandleException;
			AppType = app;
			AppType.Current = app;
			PlatformApp = platformApp;
			// The main window, made before Startup, reads the main screen as it loads its settings.
			Screen.MainScreen = os.CreateScreen(platformContext) ?? Screen.MainScreen;
		}

		/// <summary>
		/// The app's start: sets the statics, then runs the main-thread startup of the operating
		/// system (which makes the main screen the others read), the app type and the platform app,
		/// then their any-thread startup in the same order (the operating system's sets up the
		/// bitmap loader the app type's loads images with).
		/// </summary>
		public static void Startup(WJOperatingSystem os, AppType app, IPlatformApp platformApp, IWindowContext mc, ScreenElementMetadata screenMetadata, object platformContext)
		{
			PreStartup(os, app, platformApp, platformContext);
			if (screenMetadata != null)
			{
				DefaultScreenElementMetadata = screenMetadata;
			}
			MainContext = mc;

			os.MainThreadStartup(mc, platformContext);
			app.MainThreadStartup(mc, platformContext);
			platformApp.MainThreadStartup(app, mc, platformContext);

			os.AnyThreadAppStartup(mc, platformContext);
			app.AnyThreadStartup(mc, platformContext);
			platformApp.AnyThreadStartup(app, mc, platformContext);
			CommonDebug.LogTagged(DebugTags.Startup, "Startup done");
		}
	}
}
