/*
 * Defines the list screen for one node of the reference tree, plus factories for root, descendant
 * and downloaded nodes. Each ReferenceContext reads files through the string getter and path
 * combiner its factory supplies. The root reads embedded resources, downloaded packages read the
 * file system, and descendants reuse their parent's pair. The root loads links.json into
 * InboundLinks and sets the static LinksAreReady event. ReferenceContexts builds one root per
 * instance behind a shared lock. The first root built becomes the static AnyRoot that AnyRootAsync
 * waits for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.ReferenceResources;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Notifications;
using Zenmerio.Model.Export;
using Newtonsoft.Json;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Resources;
using Zenmerio.Model.ReferenceEditor;


namespace Zenmerio.Calculator.Core.Contexts
{
	public class ReferenceContext : WindowModelListScreenContext
	{
		public ReferenceMetaModel MetaModel { get; set; }
		public string ID { get; set; }
		public string BaseCssPath { get; set; }

		public string Title { get; set; }
		public ReferenceContextType ReferenceContextType { get; set; }

		public ExportSubjectModel RootSubjectModel { get; set; }

		/// <summary>
		/// The root's getter returns an unstarted Task and the downloaded getter a running one;
		/// GetString passes either through ReallyRun.
		/// </summary>
		internal Func<string, Task<string>> AsyncStringGetter { get; set; }
		public Func<string, string, string> PathCombiner { get; private set; }

		public async Task<string> GetString(string path)
		{
			var getter = AsyncStringGetter;
			return await TaskAdditions.ReallyRun(() => getter.Invoke(path));
		}

		/// <summary>
		/// Static and shared by every context. It is set once any context finishes loading links
		/// and is never reset in this code.
		/// </summary>
		static public ManualResetEventSlim LinksAreReady { get; } = new ManualResetEventSlim(false);

		private Dictionary<String, String> _InboundLinks { get; set; }

		/// <summary>
		/// Lazily creates an empty dictionary, so CanLinkTo is false for every key until
		/// ComputeInboundLinks replaces it.
		/// </summary>
		public Dictionary<String, String> InboundLinks
		{
			get
			{
				if (_InboundLinks == null)
				{
					_InboundLinks = new Dictionary<string, string>();
				}
				return _InboundLinks;
			}
			set
			{
				_InboundLinks = value;
			}
		}


		public bool CanLinkTo(String linkString)
		{
			return InboundLinks.ContainsKey(linkString);
		}

		public ReferenceContext(IGetWindowModel window, ReferenceMetaModel meta, String title, String id, ReferenceContextType type, Func<String, Task<String>> stringGetter, Func<String, String, String> pathCombiner, ExportSubjectModel rootSubjectModel, String baseCssPath = null)
			: base(window)
		{
			AsyncStringGetter = stringGetter;
			PathCombiner = pathCombiner;

			MetaModel = meta;
			Title = title;
			ID = id;
			ReferenceContextType = type;
			BaseCssPath = baseCssPath;
			RootSubjectModel = rootSubjectModel;
			// Only root contexts observe ReferenceUnzip; each notification refreshes the list
			// through DisplayUnzips.
			if (type == ReferenceContextType.Root)
			{
				WJNotificationCenter.DefaultCenter.AddObserver(this, NotificationKey.ReferenceUnzip, _ =>
				{
					DisplayUnzips();
				});
			}
		}

		public void DisplayUnzips()
		{
			// The list reloads on the main thread only when the context is not paused, has a cache
			// element, and PerformOnMainThread reports success. Otherwise a major reload is
			// scheduled for the next resume so the change still shows.
			var reloadable = !IsPaused();
			var success = false;

			if (reloadable)
			{
				var cacheElement = GetCacheElement();
				if (cacheElement != null)
				{
					success = WJOperatingSystem.Current.PerformOnMainThread(() => Reload(), cacheElement);
				}
			}
			if (!success)
			{
				ForceMajorReloadNextResume();
			}
		}

		/// <summary>
		/// GetRoot calls this without waiting, and completion is visible only through
		/// LinksAreReady. If the file read returns null or deserialization yields null, both
		/// InboundLinks and the event stay unchanged.
		/// </summary>
		public async void ComputeInboundLinks()
		{
			var dir = MetaModel.UncompressedDirectoryPath;
			var file = "links.json";
			var path = PathCombiner(dir, file);
			var linksJsonString = await GetString(path);
			if (linksJsonString != null)
			{
				var possibleLinksDictionary = linksJsonString.SafeDeserializeObject<Dictionary<string, string>>(null);
				if (possibleLinksDictionary != null)
				{
					InboundLinks = possibleLinksDictionary;
					ReferenceContext.LinksAreReady.Set();
				}
			}
		}
		private String GetRightButtonTitle()
		{
			switch (ReferenceContextType)
			{
				case ReferenceContextType.Root:
					// The root offers "Recover deleted" only while DeletedMetas is non-empty.
					// Descendant contexts never get a button.
					if (ReferenceModel.DeletedMetas.Count > 0)
					{
						return "Recover deleted";
					}
					return null;
				case ReferenceContextType.Downloaded:
					return "Delete";
			}
			return null;
		}

		public override void RightButtonPressed()
		{
			switch (ReferenceContextType)
			{
				case ReferenceContextType.Root:
					var recoveryContext = new ReferenceRecoveryContext();
					this.Push(recoveryContext);
					break;
				case ReferenceContextType.Downloaded:
					// Deletes this context's package from ReferenceModel, then pops back to the
					// previous screen. Descendant contexts do nothing here.
					ReferenceModel.DeleteDatabaseWithMeta(MetaModel);
					this.Pop();
					break;
			}
		}

		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			var title = Title;
			var rightButtonTitle = GetRightButtonTitle(); ;
			return TitleBarInfos.WithButtons(title, rightButtonTitle);
		}

		public override IEnumerable<IListItem> GetRowsForModel()
		{
			return CalculatorListViewModels.ReferenceItems(this);
		}

		public override void AfterCreateOrUpdateModel(IListViewModel model)
		{
			// The cell count lets the platform hook divide the window height among the rows.
			int nCells = model.Count;
			model.MinimumRowHeight = CalculatorReferenceContextFunctions.Current.ReferenceMinimumRowHeight(this, nCells);
		}
	}

	public class ReferenceContexts
	{
		static ReferenceContext _AnyRoot;

		static SemaphoreSlim AnyRootLoadLock { get; } = new SemaphoreSlim(1);

		/// <summary>
		/// The count stays at zero until the first root exists. GetRoot then releases until 38
		/// (ManyThreads - 2) permits are free. Each AnyRootAsync waiter takes one and returns it at
		/// once, so waiters pass through without using up permits.
		/// </summary>
		static SemaphoreSlim AnyRootLoaded { get; } = new SemaphoreSlim(0, ManyThreads);

		public const int ManyThreads = 40;

		private ReferenceContext _Root { get; set; }

		public static ReferenceContext AnyRoot
		{
			get { return _AnyRoot; }
			set
			{
				// Set-once: after the first non-null value, later assignments are ignored and the
				// first root wins.
				if (_AnyRoot == null)
				{
					_AnyRoot = value;
				}
			}
		}

		public static ReferenceContext ExistingAnyRoot()
		{
			return AnyRoot;
		}

		public static async Task<ReferenceContext> AnyRootAsync()
		{
			// Once AnyRoot is set, the semaphore is skipped entirely.
			if (AnyRoot == null)
			{
				await AnyRootLoaded.WaitAsync();
				AnyRootLoaded.Release();
			}
			return AnyRoot;
		}

		public ReferenceContext GetRoot(IGetWindowModel window)
		{
			// Double-checked locking. The outer check skips the lock once a root exists. The inner
			// check stops a thread that waited on the static lock from building a second root for
			// this instance.
			if (_Root == null)
			{
				AnyRootLoadLock.Wait();
				if (_Root == null)
				{ 
					var refr = CalculatorReferenceFunctions.Current;
					var metaModel = ReferenceMetaModels.Root;
					var provider = ReferenceResourceProvider.Provider;
					Func<String, Task<String>> stringGetter = (s => new Task<String>(() => provider.StringFromFile(s)));
					Func<String, String, String> pathCombiner = PathCombiners.Embedded;
					// The root always uses this fixed ID.
					var id = "B6DC6A43838E427B";
					var exportSubjectModel = ExportSubjectModels.GlobalRoot();
					ReferenceContext rc = new ReferenceContext(window, metaModel, "Reference", id, ReferenceContextType.Root, stringGetter, pathCombiner, exportSubjectModel);
					_Root = rc;
					// Started without awaiting; the links arrive later and set LinksAreReady.
					rc.ComputeInboundLinks();
					if (AnyRoot == null)
					{
						AnyRoot = rc;
						// Only the first root ever built opens the gate; later instances keep
						// their own _Root without touching AnyRoot.
						while (AnyRootLoaded.CurrentCount < (ManyThreads - 2))
						{
							AnyRootLoaded.Release();
						}
					}
				}
				AnyRootLoadLock.Release();
			}
			return _Root;
		}

		/// <summary>
		/// The parent acts as the window source and passes on its meta model, getter, path combiner
		/// and CSS path. indexContents is parsed as the child's subject model.
		/// </summary>
		public static ReferenceContext Descendant(String name, String childID, ReferenceContext parent, String indexContents)
		{
			var model = ExportSubjectModels.FromJson(indexContents);
			return new ReferenceContext(parent, parent.MetaModel, name, childID, ReferenceContextType.Descendant, parent.AsyncStringGetter, parent.PathCombiner, model, parent.BaseCssPath);
		}

		public static ReferenceContext Downloaded(IGetWindowModel window, ReferenceMetaModel meta, ExportSubjectModel subject)
		{
			var name = meta.UncompressedName;
			var baseCss = CalculatorAppEnvironment.GetHtml().AbsoluteCssPath();
			var id = meta.Id;
			var dir = meta.UncompressedDirectoryPath;
			Func<String, String, String> pathCombiner = ((s1, s2) => Path.Combine(s1, s2));
			// A missing file yields null rather than an exception, so ComputeInboundLinks just
			// skips absent links.json files.
			Func<String, Task<String>> stringGetter = (path => Task.Run(() =>
			{
				if (!File.Exists(path))
				{
					return null;
				}
				return File.ReadAllText(path);
			}));
			var title = meta.Title;

			return new ReferenceContext(window, meta, title, id, ReferenceContextType.Downloaded, stringGetter, pathCombiner, subject, baseCss);
		}

		public static ReferenceContext Downloaded(IGetWindowModel window, DownloadedReferenceContextSource source)
		{
			return Downloaded(window, source.Meta, source.Subject);
		}
	}
}
