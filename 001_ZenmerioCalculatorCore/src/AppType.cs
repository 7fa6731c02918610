using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Resources;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Common
{
	/**
	 * Manages contexts
	 */
	public abstract class AppType
	{
		/// <summary>
		/// The app type chosen at startup; the shared code (Zenmerio.Common) and the calculator read
		/// it here.
		/// </summary>
		public static AppType Current { get; set; }

		/// <summary>
		/// The resource provider of the current app type; null before an app type is chosen.
		/// </summary>
		public static ResourceProvider ResourceProvider => Current?.GetCalculatorResourceProvider();

		/// <summary>
		/// Heights of the banner ad the calculator screens leave room for.
		/// </summary>
		public virtual Zenmerio.Calculator.Core.Graphics.BannerSizes BannerSizes { get; } = new Zenmerio.Calculator.Core.Graphics.BannerSizes();

		/// <summary>
		/// A null customOrder keeps the tabs in their default order.
		/// </summary>
		public abstract TabContext CreateTabContext(List<string> customOrder);

		/// <summary>
		/// Only apps with a Reference tab copy the reference database at startup.
		/// </summary>
		public virtual bool NeedsReferenceDatabase()
		{
			return false;
		}

		public virtual string GetAppName()
		{
			return GetCapitalizedAppName();
		}

		public abstract string GetCapitalizedAppName();

		public abstract CommonSettings GetSettings();

		public abstract FuzzyBool HasAds();

		public abstract ResourceProvider CreateCalculatorResourceProvider();

		private ResourceProvider _CalculatorResourceProvider;
		private readonly object _CalculatorResourceProviderLock = new object();

		/// <summary>
		/// Created on first use and then shared, so every image and text load reads one cache.
		/// </summary>
		public ResourceProvider GetCalculatorResourceProvider()
		{
			lock (_CalculatorResourceProviderLock)
			{
				if (_CalculatorResourceProvider == null)
				{
					_CalculatorResourceProvider = CreateCalculatorResourceProvider();
				}
				return _CalculatorResourceProvider;
			}
		}

		/// <summary>
		/// The requirements (paid, complex numbers ...) this app meets; by default none, so every
		/// paid feature stays locked.
		/// </summary>
		public virtual Requirements GetMetRequirements()
		{
			return new Requirements();
		}

		/// <summary>
		/// Startup hooks; app types add their own steps and call these first.
		/// </summary>
		public virtual void MainThreadStartup(IWindowContext mc, object platformContext)
		{
		}

		public virtual void AnyThreadStartup(IWindowContext mc, object platformContext)
		{
		}

		/// <summary>
		/// Called once the window's stores are loaded and it is ready to show.
		/// </summary>
		public virtual void WindowContextIsLoaded(IWindowContext window)
		{
		}

		public virtual bool WantsStartupSanityChecks()
		{
			return false;
		}

		private string _VersionName;

		/// <summary>
		/// The version the platform reported at startup (SetVersionName).
		/// </summary>
		public virtual string GetVersionName()
		{
			return _VersionName;
		}

		public void SetVersionName(string versionName)
		{
			_VersionName = versionName;
		}

		/// <summary>
		/// The version that last ran, as the settings stored it.
		/// </summary>
		public string PreviousVersionName { get; set; }

		/// <summary>
		/// Defaults to false, so only subclasses that override it get the stand-alone solver
		/// keyboard.
		/// </summary>
		public virtual bool WantsStandAloneSolverKeyboard()
		{
			return false;
		}

		/**
		 * Default = return null
		 */
		public virtual TitleBarInfo GetTriangleSolverTitleBarInfo()
		{
			return null;
		}

		/// <summary>
		/// The text of the About screen: the app's name and the version that runs.
		/// </summary>
		public virtual string About()
		{
			var version = GetVersionName();
			return GetCapitalizedAppName() + (string.IsNullOrEmpty(version) ? "" : "\nVersion " + version);
		}
	}
}

namespace Zenmerio.Calculator.Core
{
	/**
	 * Case where there are multiple AppTypes in the same instance of an App.  E.g. Zenmerio Math and Tablet App.
	 * Determines which tabs get compiled.
	 */
	public static class AppTypes
	{
		/// <summary>
		/// Current stays null until assigned; the three shared instances below are created once,
		/// when AppTypes is first used.
		/// </summary>
		public static AppType Current { get; set; }
		public static AppType Calculator = new CalculatorAppType();
		public static AppType TriangleSolver = new TriangleSolverAppType();
		public static AppType DaysBetweenDates = new DaysBetweenDatesAppType();
	}

}
