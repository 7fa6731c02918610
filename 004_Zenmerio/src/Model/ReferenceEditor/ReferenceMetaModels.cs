/*
 * Supplies package metadata: a lazily built root for the built-in reference, and metas parsed from
 * resource files, cached per path in a concurrent dictionary.
 */
using Zenmerio.Common;
using Zenmerio.Common.Resources;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Concurrent;
using Zenmerio.Calculator.ReferenceResources;

namespace Zenmerio.Model.ReferenceEditor
{
	public static class ReferenceMetaModels
	{
		private static ConcurrentDictionary<string, ReferenceMetaModel> _Metas =
			new ConcurrentDictionary<string, ReferenceMetaModel>();

		public static ReferenceMetaModel Root
		{
			get
			{
				// Built on first read without a lock and requires
				// CalculatorReferenceFunctions.Current to be set. Its directory is the relative
				// name Reference, and its resource path comes from the platform.
				if (_CacheRoot == null)
				{
					_CacheRoot = new ReferenceMetaModel("B6DC6A43838E427B", "Reference", "Sample Author");
					var path = "Reference";
					_CacheRoot.UncompressedDirectoryPath = path;
					var resourcePath = CalculatorReferenceFunctions.Current.BuiltInReferenceResourceUri();
					_CacheRoot.ResourcePath = resourcePath;
				}
				return _CacheRoot;
			}
		}

		private static ReferenceMetaModel _CacheRoot
		{
			get;
			set;
		}

		public static ReferenceMetaModel FromResourcePath(string path, ResourceProvider provider)
		{
			// Keeps one entry per path, and the provider is used only when a path is first added.
			// GetOrAdd may run the factory more than once under contention, but only one result is
			// kept. A failed parse stores null for that path.
			return _Metas.GetOrAdd(path, str => CreateFromReferenceResourcePath(str, provider));
		}

		private static ReferenceMetaModel CreateFromReferenceResourcePath(string path, ResourceProvider referenceResourceProvider)
		{
			var jsonStringFromResource = referenceResourceProvider.StringFromFile(path, false, false);
			return jsonStringFromResource.SafeDeserializeObject<ReferenceMetaModel>(() => null);
		}
	}
}
