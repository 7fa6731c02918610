using System.IO;
using Android.Content;
using Zenmerio.Calculator.ReferenceResources;

namespace Zenmerio.Calculator.Droid
{
	/// <summary>
	/// Where the reference packages live on Android: the built-in one is embedded in the app
	/// (ReferenceResourceProvider), downloaded ones are unpacked under the app's files folder.
	/// </summary>
	public class AndroidCalculatorReferenceFunctions : CalculatorReferenceFunctions
	{
		readonly string _FilesPath;

		public AndroidCalculatorReferenceFunctions (Context context)
		{
			_FilesPath = context.FilesDir.AbsolutePath;
		}

		protected override string GetUncompressedReferencePathImplementation ()
		{
			return Path.Combine (_FilesPath, "Reference");
		}

		/// <summary>
		/// The built-in package is embedded under "Reference", the directory its pages are read from.
		/// </summary>
		public override string BuiltInReferenceResourceUri ()
		{
			return "Reference";
		}

		/// <summary>
		/// Android starts the app with no file handed over.
		/// </summary>
		public override IFileSource LaunchFileSource ()
		{
			return null;
		}

		/// <summary>
		/// Android keeps no inbox of files handed to the app, so there is nothing to clear.
		/// </summary>
		public override void ClearInbox ()
		{
		}
	}
}
