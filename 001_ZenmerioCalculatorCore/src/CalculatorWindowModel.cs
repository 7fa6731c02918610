/*
 * Holds the state shared by one calculator window: its table cache, its settings, an autosave
 * store and an optional file store for Save As. It also holds user expression and statistics
 * dataset stores, which are created lazily under their own locks. The constructor loads all tables
 * from an initial store and subscribes to graph setting changes when the platform can save to
 * disk. It can load table settings at once; otherwise ReadyToShow does that later. The extension
 * helpers reach this object through the getter interfaces it implements, each of which returns
 * this model or one of its parts.
 */
namespace Zenmerio.Calculator.Core
{
	using System;
	using System.Collections.Generic;

	using Zenmerio.Calculator.Core.Contexts;
	using Zenmerio.Calculator.Core.Expressions;
	using Zenmerio.Common;
	using Zenmerio.Common.Debugging;
	using Zenmerio.Common.Notifications;
	using Zenmerio.Calculator.Core.Expressions.Parser;
	using Zenmerio.Common.UserData;
	using Zenmerio.DataLayer.UserData;
	using Zenmerio.Common.Maths.DisplayStrings;
	using Zenmerio.Calculator.Core.Expressions.User;
	using Zenmerio.Calculator.Core.Maths;
	using Zenmerio.Calculator.Core.Functions.Visiting;
	using Zenmerio.Calculator.Core.Expressions.TreeTokens;
	using Zenmerio.Calculator.Core.Keyboard;

	public class CalculatorWindowModel : IGetExpressionStore, IGetWindowModel, IGetStore, IGetSettings, IGetWindowStyleSheets, IHandleDataReload
	{
		/// <summary>
		/// Each lazy store has its own lock, so creating one does not wait on the other.
		/// </summary>
		object _ExpressionsLock = new object();
		object _DatasetStoreLock = new object();

		private UserExpressionStore _UserExpressions
		{
			get
			{
				// GetOrCreate reads the backing field, and under the expressions lock creates the
				// store, with this model as its owner, when none exists yet.
				return LockAdditions.GetOrCreate(() => ___UserExpressions, _ExpressionsLock, () => ___UserExpressions = new UserExpressionStore(this));
			}
		}

		public TableSettings TableSettings
		{
			get { return _TableSettings; }
			set
			{
				_TableSettings = value;
			}
		}

		internal StatDatasetStore GetDatasetStore()
		{
			return LockAdditions.GetOrCreate(() => _DatasetStore, _DatasetStoreLock,
				() =>
				{
					// The Stats key-value table is loaded from this model's store if it is not in
					// the cache yet.
					var datasetTable = _Tables.GetKeyValueTable("Stats", this, true);
					// Read back from the table before it is shared, so every caller sees the kept datasets.
					var store = new StatDatasetStore(datasetTable);
					store.Load();
					_DatasetStore = store;
				});
		}

		public IStore GetStore()
		{
			return _AutosaveStore;
		}
		public void SaveAs(string path, Action<IStore> completion = null)
		{
			var st = Stores.FileFromPath(WJOperatingSystem.Current.FileSystem, path, false);
			// The file store is recorded as the discrete save store before the tables are written,
			// so later lookups of the file name see the new path.
			SetDiscreteSaveStore(st);
			var tables = Tables;
			// With no table cache nothing is written and the completion is not called.
			if (CommonDebug.ReturningNullCheck(tables))
			{
				tables.SaveTables(st, completion);
			}
		}
		public IStore GetDiscreteSaveStore()
		{
			return _DiscreteSaveStore;
		}
		public void SetDiscreteSaveStore(IStore store)
		{
			_DiscreteSaveStore = store;
		}
		public TableCache Tables { get { return _Tables; } set { _Tables = value; } }

		public float GetDummyInputOutputPairHeight()
		{
			return _DummyHeightCache.GetInputOutputPairHeight(this);
		}

		DummyInputOutputPairHeightCache _DummyHeightCache
			= new DummyInputOutputPairHeightCache();
		ReferenceContexts _ReferenceContextFactory = new ReferenceContexts();

		internal ReferenceContexts GetReferenceContextFactory()
		{
			return _ReferenceContextFactory;
		}

		UserExpressionStore IGetExpressionStore.GetExpressionStore()
		{
			return _UserExpressions;
		}
		internal UserExpressionStore GetExpressionStore()
		{
			return _UserExpressions;
		}
		public CalculatorWindowModel GetWindowModel()
		{
			return this;
		}

		public HashSet<string> ProgrammableKeypressNames { get; set; } = new HashSet<string>();


		private Settings _Settings { get; set; }

		private StatDatasetStore _DatasetStore { get; set; }

		private CalculatorWindowStyleSheets _WindowStyleSheets { get; set; } = new CalculatorWindowStyleSheets();

		private TableSettings _TableSettings { get; set; }

		private IStore _AutosaveStore { get; set; }

		private IStore _DiscreteSaveStore { get; set; }

		private TableCache _Tables { get; set; }

		public Settings GetSettings()
		{
			return _Settings;
		}

		CalculatorWindowStyleSheets IGetWindowStyleSheets.GetWindowStyleSheets() => GetWindowStyleSheets();

		internal CalculatorWindowStyleSheets GetWindowStyleSheets() => _WindowStyleSheets;

		private UserExpressionStore ___UserExpressions;

		public void HandleDataReload()
		{
			// Dropping the dataset store makes the next GetDatasetStore rebuild it from the
			// reloaded Stats table, while the expression store is reset in place and keeps its
			// identity.
			_DatasetStore = null;
			_UserExpressions.Reset();
			LoadTableSettingsFromStore();
		}

		public Requirements LocalMetRequirements
		{
			get
			{
				var req = AppType.Current.GetMetRequirements();
				if (this.GetGraphSettingsViaWM().GetEquationsTabMode(true) == EquationsTabModes.GuessMyFunctionGame)
				{
					// The app-wide requirements are cloned before the game key is added, so the
					// object returned by the app type is left unchanged.
					req = req.Clone();
					req.Add(RequirementKeys.GameRequirementKey);
				}
				return req;
			}
		}

		public void LoadTableSettingsFromStore()
		{
			var kvTable = this.GetTablesViaWM().GetKeyValueTable(
				tableName: "Tables",
				store: this,
				loadIfNecessary: true);
			_TableSettings = new TableSettings(kvTable);
		}

		public void ReadyToShow()
		{
			LoadTableSettingsFromStore();
		}
		public CalculatorWindowModel(IStore windowStore, IStore initialLoadStore, Settings settings, TableCache tables, Action<IStore> loadCompletion = null, bool readyImmediately = false)
		{
			// Without a given cache the model gets a fresh empty one.
			_Tables = tables ?? new TableCache();

			_AutosaveStore = windowStore;
			_Settings = settings;

			if (initialLoadStore != null)
			{
				// Every table in the cache is filled from the initial store; when no initial store
				// is given, loadCompletion is not called.
				initialLoadStore.InitialLoad(_Tables.GetAllTables(), loadCompletion);
			}
			SetupNotifications();
			_DummyHeightCache = new DummyInputOutputPairHeightCache();

			// Unless readyImmediately is set, TableSettings stays null until ReadyToShow runs.
			if (readyImmediately) { ReadyToShow(); }
		}

		public void SetupNotifications()
		{
			// Graph settings are saved automatically only on platforms that can write to disk.
			if (WJOperatingSystem.Current.CanSaveToDisk())
			{
				WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this,
					NotificationKey.GraphSettingChanged, (n) => SaveGraphSettings(n));
			}
		}

		public void SaveGraphSettings(Notification n)
		{
			var ourGraphSettings = this.GetGraphSettingsViaWM();

			// Notifications from other windows' graph settings are ignored by reference
			// comparison, and the save writes only the settings table without requesting a disk
			// write.
			if (ourGraphSettings == n.Sender)
			{
				this.SaveSettingsViaWM(false);
			}
		}
	}

}
