/*
 * Describes one reference package: store metadata serialized to JSON, local paths, names used to
 * build its download address, and a short-lived download-requested flag. AvailableDownload
 * compares the package by id and version with ReferenceModel.KnownMetas and classifies it as new,
 * an update, already held or requested. The comparer orders same-id models by version and others
 * by title, then author.
 */
using System;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Resources;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Concurrent;
using Zenmerio.Calculator.ReferenceResources;

namespace Zenmerio.Model.ReferenceEditor
{
	[JsonObject(MemberSerialization.OptOut, IsReference = false, ItemReferenceLoopHandling = ReferenceLoopHandling.Serialize, ItemTypeNameHandling = TypeNameHandling.Auto)]
	public class ReferenceMetaModel
	{
		/// <summary>
		/// Default Id marker. With DefaultValueHandling.Ignore, an Id equal to it is left out of
		/// the JSON.
		/// </summary>
		public const string UnassignedID = "None yet. Automatically set on first export.";

		[JsonConstructor]
		public ReferenceMetaModel()
		{
		}

		public ReferenceMetaModel(string id, string title, string author) : this()
		{
			Id = id;
			Title = title;
			Author = author;
		}

		/// <summary>
		/// Like the other string properties with DefaultValue(""), this one is left out of the JSON
		/// when it equals the empty string.
		/// </summary>
		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, Order = 10), DefaultValue("")]
		public string Title
		{
			get;
			set;
		}

		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, Order = 20), DefaultValue("")]
		public string Author
		{
			get;
			set;
		}

		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, Order = 30), DefaultValue("")]
		public string Version
		{
			get;
			set;
		}

		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, Order = 40), DefaultValue("")]
		public string DescriptionForStore
		{
			get;
			set;
		}

		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, Order = 50), DefaultValue("")]
		public string Copyright
		{
			get;
			set;
		}

		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, Order = 60), DefaultValue("")]
		public string AuthorEmail
		{
			get;
			set;
		}

		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, Order = 70), DefaultValue(UnassignedID)]
		public string Id
		{
			get;
			set;
		}

		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, Order = 80)]
		public string Editor
		{
			get;
			set;
		}

		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, Order = 120)]
		public string Tags
		{
			get;
			set;
		}

		private string _ResourcePath
		{
			get;
			set;
		}

		public string ResourcePath
		{
			get
			{
				// Falls back to UncompressedDirectoryPath until a resource path is set; setting
				// null brings the fallback back.
				if (_ResourcePath == null)
				{
					return UncompressedDirectoryPath;
				}
				else
				{
					return _ResourcePath;
				}
			}
			set
			{
				_ResourcePath = value;
			}
		}
		public string UncompressedName
		{
			get;
			set;
		}

		private string _UncompressedDirectoryPath
		{
			get;
			set;
		}

		public string UncompressedDirectoryPath
		{
			get
			{
				return _UncompressedDirectoryPath;
			}
			set
			{
				_UncompressedDirectoryPath = value;
			}
		}	

		public string SuggestUncompressedDirectoryName()
		{
			var title = Title.ToValidFilename();
			// Keeps only the first 20 characters of the filename-safe title; a 27-character result
			// is cut to 20.
			if (title.Length > 20)
			{
				title = title.Substring(0, 20);
			}
			return title;
		}

		public string AzureContainerName
		{
			get
			{
				var tags = Tags;
				var anyPurchase = false;
				// Tags are split on whitespace, and any tag equal to purchase in any letter case
				// selects the paid container. Example: "Algebra Purchase" gives paidreference,
				// while null or empty tags give reference.
				if (tags.IsNonempty())
				{
					var tagArray = tags.Split();
					anyPurchase = tagArray.Any(t => t.ToLower() == "purchase");
				}
				return anyPurchase ? "paidreference" : "reference";
			}
		}

		public string AzureBlobName
		{
			get
			{
				var title = Title;
				var version = Version;
				// Title and version are joined with no separator, so title Algebra with version 2
				// gives Algebra2 before filename cleaning.
				var filenameComponent = $"{title}{version}";
				return filenameComponent.ToValidFilename();
			}
		}

		private bool _DownloadRequested
		{
			get;
			set;
		}

		public bool DownloadRequested
		{
			get
			{
				// Reading clears the flag once 5 seconds have passed since DownloadRequestTime, so
				// a getter call can change state and an unanswered download stops showing as
				// requested.
				if (_DownloadRequested && DownloadRequestTime.MillisecondsBeforeNow() > 5000)
				{
					_DownloadRequested = false;
				}
				return _DownloadRequested;
			}
			set
			{
				_DownloadRequested = value;
			}
		}

		public DateTime DownloadRequestTime
		{
			get;
			set;
		}

		public ReferenceDownloadType AvailableDownload
		{
			get
			{
				// Reads the shared known-metas list on each access; a null list gives Unknown.
				var knownMetas = ReferenceModel.KnownMetas;
				return this.ComputeDownloadType(knownMetas);
			}
		}
	}

	public static class ReferenceMetaModelAdditions
	{
		public static IEnumerable<int> VersionInts(this ReferenceMetaModel meta)
		{
			return meta.Version.ToInts();
		}

		public static ReferenceDownloadType ComputeDownloadType(this ReferenceMetaModel meta, List<ReferenceMetaModel> haveMetas)
		{
			ReferenceDownloadType result;
			if (haveMetas == null)
			{
				result = ReferenceDownloadType.Unknown;
			}
			else
			{
				// Starts as New, and the first held meta with the same id decides the result.
				// CompareVersions above zero, meaning this meta has the higher version, gives
				// Update; zero or below gives AlreadyHave.
				result = ReferenceDownloadType.New;
				foreach (var m in haveMetas)
				{
					if (m.Id == meta.Id)
					{
						var compareVersions = ReferenceMetaModelComparer.CompareVersions(meta, m);
						if (compareVersions > 0)
						{
							result = ReferenceDownloadType.Update;
							break;
						}
						else
						{
							result = ReferenceDownloadType.AlreadyHave;
							break;
						}
					}
				}
			}
			// A pending request overrides every result except AlreadyHave, including Unknown.
			if (meta.DownloadRequested && result != ReferenceDownloadType.AlreadyHave)
			{
				result = ReferenceDownloadType.Requested;
			}
			return result;
		}
	}

	internal class ReferenceMetaModelComparer : IComparer<ReferenceMetaModel>
	{
		public static int CompareVersions(ReferenceMetaModel x, ReferenceMetaModel y)
		{
			var versionXInts = x.VersionInts();
			var versionYInts = y.VersionInts();
			return versionXInts.Compare(versionYInts, Comparer<int>.Default);
		}

		public int Compare(ReferenceMetaModel x, ReferenceMetaModel y)
		{
			int comparison;
			// Same id is ordered by version. Otherwise models are ordered by title, and a title
			// tie is broken by author.
			if (x.Id == y.Id)
			{
				comparison = CompareVersions(x, y);
			}
			else
			{
				comparison = x.Title.CompareTo(y.Title);
				if (comparison == 0)
				{
					comparison = x.Author.CompareTo(y.Author);
				}
			}
			return comparison;
		}
	}
}
