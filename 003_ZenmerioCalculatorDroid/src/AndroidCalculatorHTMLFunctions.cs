using Zenmerio.Calculator.Core;

namespace Zenmerio.Calculator.Droid
{
	public class AndroidCalculatorHTMLFunctions : CalculatorHTMLFunctions
	{
		public AndroidCalculatorHTMLFunctions ()
		{
		}

		/// <summary>
		/// The asset root matches the web view's base URL.
		/// </summary>
		public override string GetHtmlJsPathPrefix ()
		{
			var val = "file:///android_asset/";
			return val;
		}

		/// <summary>
		/// The style sheets ship in the APK's assets, where the web view's base URL points.
		/// </summary>
		public override string AbsoluteCssPath ()
		{
			return GetHtmlJsPathPrefix ();
		}

		public string GetImagePath ()
		{
			// The web view rewrites this prefix to "Images/" before loading.
			return "Content\\images\\";
		}

		public string GetReferenceDatabasePath ()
		{
			return "../databases/reference.db";
		}
	}
}
