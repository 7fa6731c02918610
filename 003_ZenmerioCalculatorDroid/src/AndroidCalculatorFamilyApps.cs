using Zenmerio.Common;
using Zenmerio.Calculator.Core;

namespace Zenmerio.Calculator.Droid
{
	/// <summary>
	/// Android calculator family apps.
	/// </summary>
	public static class AndroidCalculatorFamilyApps
	{
		/// <summary>
		/// Gets the calculator.
		/// </summary>
		/// <value>The calculator.</value>
		public static AndroidCalculatorFamilyApp Calculator { get; } = new AndroidCalculatorApp();

		/// <summary>
		/// Gets the triangle solver.
		/// </summary>
		/// <value>The triangle solver.</value>
		public static AndroidCalculatorFamilyApp TriangleSolver { get; } = new AndroidCalculatorFamilyApp();

		/// <summary>
		/// The front end test app reuses the calculator's Android behaviour.
		/// </summary>
		public static AndroidCalculatorFamilyApp FrontEndTest { get; } = new AndroidFrontEndTestApp ();

		/// <summary>
		/// Triangle solver and days-between-dates use the base family app with no overrides, and
		/// each has its own instance.
		/// </summary>
		public static AndroidCalculatorFamilyApp DaysBetweenDates { get; } = new AndroidCalculatorFamilyApp();
	}
}
