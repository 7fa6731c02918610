using Zenmerio.Calculator.Core;
using Android.Content;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Droid
{
	/// <summary>
	/// Android front end test app.
	/// </summary>
	public class AndroidFrontEndTestApp : AndroidCalculatorApp
	{
		/// <summary>
		/// Adds nothing to the calculator app and exists as a separate type for the test build.
		/// </summary>
		public AndroidFrontEndTestApp ()
		{			
		}
	}
}
