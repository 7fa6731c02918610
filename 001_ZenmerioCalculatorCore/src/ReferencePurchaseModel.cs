/*
 * Models a purchase of reference content whose completion action loads reference metadata from a
 * resource path and starts its download. The path is fixed when the model is constructed and is
 * captured by that action. MetaFilePath is a separate settable property that the action does not
 * read.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Model.ReferenceEditor;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core
{
	public class ReferencePurchaseModel : PurchaseModel, IContextSource
	{
		public const string SpecialRelativityMetaFilePath = "Json.SpecialRelativityMeta.json";

		public string MetaFilePath { get; set; }

		public ReferencePurchaseModel(CommonProductState productState, string title, string thankYouText, string metaPath) 
			: base(productState, title, thankYouText, () => PerformReferenceDownload(metaPath))
		{

		}

		public static void PerformReferenceDownload(string metaPath)
		{
			var meta = ReferenceMetaModels.FromResourcePath(metaPath, ReferenceResources.ReferenceResourceProvider.Provider);
			ReferenceResources.MathrefDownloadModel.DownloadFromAzure(meta);
		}
	}
}
