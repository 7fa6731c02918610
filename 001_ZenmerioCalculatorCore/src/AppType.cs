using Zenmerio.Common;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core
{
	/**
	 * Manages contexts
	 */
	public abstract class AppType
	{
		public abstract TabContext CreateTabContext();

		public abstract bool NeedsReferenceDatabase();

		public abstract string GetAppName();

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
		/// Startup work of the app type on the main thread (AppEnvironment.Startup); the base has
		/// none.
		/// </summary>
		public virtual void MainThreadStartup(IWindowContext mc, object platformContext)
		{
		}

		/// <summary>
		/// Startup work of the app type that may run on any thread; the base has none.
		/// </summary>
		public virtual void AnyThreadStartup(IWindowContext mc, object platformContext)
		{
		}
	}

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
