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

		public override string GetImagePath ()
		{
			// The web view rewrites this prefix to "Images/" before loading.
			return "Content\\images\\";
		}

		public override string GetReferenceDatabasePath ()
		{
			return "../databases/reference.db";
		}
	}
}
