using System.IO;
using Android.Content;
using Zenmerio.Calculator.ReferenceResources;
using Zenmerio.Calculator.Core;
using Zenmerio.Model.ReferenceEditor;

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
		/// The paid subject is the one its meta names (Special relativity); its product id is the
		/// meta's Id, answered only once the billing service (stubs/Billing) says it is bought.
		/// </summary>
		public override string GetPurchaseForName (string subjectName)
		{
			var meta = ReferenceMetaModels.FromResourcePath (ReferencePurchaseModel.SpecialRelativityMetaFilePath, ReferenceResourceProvider.Provider);
			if (meta.Title == subjectName && Billing.AppStore.IsBought (meta.Id))
				return meta.Id;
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
