/*
 * Tracks the calculator's saved files in the user-facing directory and moves them between their
 * normal name and a "deleted" backup name. FileModel scans the directory on a background task,
 * caches the resulting entries, and posts a notification when the list changes. A busy counter
 * keeps scans from overlapping: a scan requested while another is running only sets a stale flag,
 * and the running scan then rescans once more. Saving first moves any existing file to its backup
 * name and then writes the window's non-global tables to a new file store.
 * GetGraphcalcStateForPath reads the cached list to tell whether a name exists, is deleted, or has
 * been replaced. The file also holds autosave cleanup periods and their setting.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common;
using System.IO;
using Zenmerio.Common.Notifications;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using Zenmerio.DataLayer.UserData;
using Zenmerio.Common.UserData;
using System.IO.Abstractions;
using Zenmerio.DataLayer;
using ITable = Zenmerio.DataLayer.SQLite.ITable;

namespace Zenmerio.Calculator.Core
{
	public static class AutosaveCleanupPeriodAdditions
	{
		/// <summary>
		/// Adds the period to the autosave time. For example, OneWeek on a save made on day 1
		/// expires on day 8. OneYear is counted as twelve months, and any unlisted value falls back
		/// to one month.
		/// </summary>
		public static DateTime Expiration(this AutosaveCleanupPeriod period, DateTime autosaveDate)
		{
			switch (period)
			{
				case AutosaveCleanupPeriod.OneDay: return autosaveDate.AddDays(1);
				case AutosaveCleanupPeriod.OneWeek: return autosaveDate.AddDays(7);
				case AutosaveCleanupPeriod.TwoWeeks: return autosaveDate.AddDays(14);
				case AutosaveCleanupPeriod.OneMonth: return autosaveDate.AddMonths(1);
				case AutosaveCleanupPeriod.ThreeMonths: return autosaveDate.AddMonths(3);
				case AutosaveCleanupPeriod.OneYear: return autosaveDate.AddMonths(12);
				default: return autosaveDate.AddMonths(1);
			}
		}
	}


	public class AutosaveSettings : DictionaryOperationTarget
	{
		public const string CleanupTimeKey = "CleanupTime";
		public AutosaveCleanupPeriod CleanupTime { get; set; }

		protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
		{
			// Routes CleanupTime through the operation as an int under CleanupTimeKey, with
			// OneMonth as the fallback value.
			CleanupTime = (AutosaveCleanupPeriod)op.PerformInt((int)CleanupTime, CleanupTimeKey, (int)AutosaveCleanupPeriod.OneMonth);
		}
	}

	public static class FileEntries
	{
		/// <summary>
		/// LastModified records when the entry was created, not the file's own modification time.
		/// </summary>
		public static FileEntry FromFile(string path)
		{
			DateTime now = DateTime.Now;
			return new FileEntry(path, now);
		}
	}


	public class FileEntry
	{
		public string FilePath { get; set; }
		public DateTime LastModified { get; set; }

		public override string ToString()
		{
			return "FileEntry " + Path.GetFileName(FilePath);
		}

		public FileEntry(string path, DateTime lastMod)
		{
			FilePath = path;
			LastModified = lastMod;
		}

		public override bool Equals(object obj)
		{
			FileEntry fileEntry = obj as FileEntry;
			return fileEntry != null && Equals(fileEntry);
		}

		/// <summary>
		/// Two entries are equal only when both the path and the timestamp match; the cache
		/// comparison during a scan relies on this.
		/// </summary>
		public bool Equals(FileEntry other)
		{
			if (FilePath.Equals(other.FilePath))
			{
				if (LastModified.Equals(other.LastModified))
				{
					return true;
				}
			}
			return false;
		}

		public override int GetHashCode()
		{
			return FilePath.GetHashCode() * 23 + LastModified.GetHashCode();
		}
	}

	

	
	public class FileModel
	{
		/// <summary>
		/// Nonzero while a scan is running. It is changed only through Interlocked.
		/// </summary>
		int BusyCount;

		readonly IFileSystem _fileSystem;
		public FileModel(IFileSystem fileSystem)
		{
			_fileSystem = fileSystem;
		}

		public string GetDefaultFilename()
		{
			// Uses the current culture's month/day pattern with spaces removed, so the result
			// varies by locale.
			return DateTime.Now.ToString("M").Replace(" ", "");
		}

		#region Accessors for attached

		public static FileModel UserFiles { get; set; } = new FileModel(WJOperatingSystem.Current.FileSystem);
		public static void Initialize()
		{

		}
		#endregion

		#region Caching
		object CacheEntriesLock { get; set; } = new object();
		List<FileEntry> _CacheEntries { get; set; }
		/// <summary>
		/// The lock only guards reading and replacing the reference. Callers receive the shared
		/// list itself, so a scan publishes a new list instead of editing the old one.
		/// </summary>
		public List<FileEntry> CacheEntries
		{
			get
			{
				lock (CacheEntriesLock)
				{
					return _CacheEntries;
				}
			}
			set
			{
				lock (CacheEntriesLock)
				{
					_CacheEntries = value;
				}
			}
		}

		public async Task LoadEntriesFromFileSystem(bool clearDeleted)
		{
			string directory = GetDefaultSaveDirectory();
			await LoadAvailableFiles(directory, clearDeleted);
		}


		/// <summary>
		/// Each read returns a new delegate. It ignores the store passed in and starts a scan that
		/// keeps deleted files, without awaiting it.
		/// </summary>
		public Action<IStore> AvailableFilesLoadAction => new Action<IStore>((store) => 
		{
			TaskAdditions.DoNotAwait(LoadEntriesFromFileSystem(false));
		});
		#endregion

		#region Busy patterns
		/// <summary>
		/// Set when a scan is requested while another is running, so that the running scan does one
		/// more pass afterwards.
		/// </summary>
		bool AvailableFilesAreStale { get; set; }

		void IncrementBusy()
		{
			Interlocked.Increment(ref BusyCount);
		}

		void DecrementBusy()
		{
			Interlocked.Decrement(ref BusyCount);
		}

		/// <summary>
		/// The finally block restores the counter even if the task throws; otherwise later scans
		/// would be marked stale forever.
		/// </summary>
		public void HandleBusy(Action innerTask)
		{
			IncrementBusy();
			try
			{
				innerTask();
			}
			finally
			{
				DecrementBusy();
			}
		}

		void InnerLoadAvailableFiles(string directory, bool clearDeleted)
		{
			string[] foundPaths = Directory.GetFiles(directory);
			List<FileEntry> results = new List<FileEntry>();
			foreach (string foundPath in foundPaths)
			{
				// With clearDeleted, backup files are removed from disk and left out of the list.
				// Without it they are listed, which GetGraphcalcStateForPath needs in order to
				// detect Deleted and Replaced.
				bool deleted = foundPath.EndsWithInvariant("graphcalcdeleted");
				if (clearDeleted & deleted)
				{
					File.Delete(foundPath);
				}
				else
				{
					FileEntry entry = FileEntries.FromFile(foundPath);
					results.Add(entry);
				}
			}
			// The list is replaced and listeners are notified only when the scan differs from the
			// cached one.
			if (!results.EqualsEnumerable(CacheEntries))
			{
				CacheEntries = results;
				WJNotificationCenter.DefaultCenter.Post(NotificationKey.DidUpdateAvailableFiles, this);
			}
		}

		public async Task LoadAvailableFiles(string directory, bool clearDeleted)
		{
			// The scan runs on a thread-pool thread. The local function decides whether to scan
			// now or only mark the cache stale.
			await Task.Run(InnerLoadAvailableFiles);
			async Task InnerLoadAvailableFiles()
			{
				if (BusyCount == 0)
				{
					HandleBusy(() => this.InnerLoadAvailableFiles(directory, clearDeleted));
					if (AvailableFilesAreStale) //Only executes if HandleBusy is successful
					{
						AvailableFilesAreStale = false;
						// The follow-up scan never clears deleted files, even if the first one
						// did.
						await LoadAvailableFiles(directory, false);
					}
				}
				else
				{
					AvailableFilesAreStale = true;
				}
			}
		}
		#endregion

		public FileState GetGraphcalcStateForName(string filename)
		{
			string defaultDirectory = GetDefaultSaveDirectory();
			string path = PathProvider.Current.Combine(defaultDirectory, filename);
			return GetGraphcalcStateForPath(path);
		}

		#region Static Methods

		public static string GetFilename(string rawFilename, bool escapeFirst, bool filenameIncludesDirectoryPath = false)
		{
			// A full path is returned untouched, with no trimming, escaping, length cap or
			// extension added.
			if (filenameIncludesDirectoryPath)
			{
				return rawFilename;
			}
			// For example, "\"Notes.graphcalc\"" becomes "Notes.graphcalc". The name is capped at
			// 128 characters before the extension is added, so the longest result is 138
			// characters.
			string result = rawFilename.Trim('"');
			string ext = ".graphcalc";
			result = result.RemoveSuffix(ext, false);
			if (escapeFirst)
			{
				result = CustomEscapings.HumanFriendlyFilenameManyToOne.Escape(result);
			}
			if (result.Length > 128)
			{
				result = result.Substring(0, 128);
			}
			return result + ext;
		}

		public static string GetDefaultSaveDirectory()
		{
			WJOperatingSystem system = WJOperatingSystem.Current;
			return system.GetUserFacingDirectory();
		}


		public async Task SaveAs(IGetWindowModel window, string rawFilename, bool escapeFirst, Action<IStore> completion = null)
		{

			await Task.Run(SaveAs);

			// Runs on a background thread. Any existing file of that name is moved to its deleted
			// backup first, replacing an older backup.
			void SaveAs()
			{
				string posFilename = GetFilename(rawFilename, escapeFirst);
				string deletedFilename = FileStore.GetDeletedPathFor(posFilename);

				string sentinelDirectory = GetDefaultSaveDirectory();

				string path = PathProvider.Current.Combine(sentinelDirectory, posFilename);
				string deletedPath = PathProvider.Current.Combine(sentinelDirectory, deletedFilename);


				FileOperations.MoveToBackup(path, deletedPath);

				IStore store = window.GetStoreViaWM();

				TableCache cache = window.GetTablesViaWM();

				var cacheDictionary = cache.GetAllTables();

				//Copy-pasted from the bit which clears the frontend cache in tables which stored a TableCache that held a reference to a store. We basically are trying to update that store to this one. This could be done more cleanly, but I'm just going to do this.
				if (store.GetLoadState() == StoreLoadState.Loaded)
				{
					var names = TableNames.LocalCalculatorTableNames();

					var buf = new Dictionary<string, ITable>();

					foreach (string name in names)
					{
						// A table is loaded into the cache only when the front end may lack it and
						// the loaded store has it, so it is included in the save below.
						if (Store.FrontEndHasTable(name, cacheDictionary).CouldBeFalse() && store.TableExists(name, buf).IsTrue())
						{
							try
							{
								cache.GetTable<ITable>(name, window.GetWindowModel(), true);
							}
							catch
							{
								//Ignore errors
							}
						}
					}
				}

				// Global tables are left out, so only the per-document tables are written to the
				// file.
				Predicate<ITable> filter = (table) => !TableNames.IsGlobalTableName(table.GetName());
				IStore fileStore = Stores.FileFromPathComponents(_fileSystem, sentinelDirectory, posFilename, false);
				
				window.SaveTables(fileStore, completion, filter);
			}

		}

		public async Task MoveToBackup(string rawFilename, bool escapeFirst, bool swap, bool filenameIncludesDirectoryPath = false, Action completion = null)
		{

			string posFilename = GetFilename(rawFilename, escapeFirst, filenameIncludesDirectoryPath);
			string backupFilename = FileStore.GetDeletedPathFor(posFilename);

			string directory;
			string posPath;
			string backupPath;

			if (filenameIncludesDirectoryPath)
			{
				posPath = posFilename;
				backupPath = backupFilename;
			}
			else
			{

				directory = GetDefaultSaveDirectory();
				posPath = PathProvider.Current.Combine(directory, posFilename);
				backupPath = PathProvider.Current.Combine(directory, backupFilename);
			}

			// Swaps the file with its backup through a temp name; a missing side is skipped, so a
			// deleted file comes back from its backup. Without a swap the file becomes the backup.
			string tempPath = posPath + ".temp";
			FileOperations.MoveToBackup(posPath, tempPath);
			if (swap)
			{
				FileOperations.MoveToBackup(backupPath, posPath);
			}
			FileOperations.MoveToBackup(tempPath, backupPath);

			// Recomputed from posPath so that both branches rescan the directory that actually
			// holds the files.
			directory = Path.GetDirectoryName(posPath);
			await LoadAvailableFiles(directory, false);
			completion.SafeInvoke();
		}

		#endregion

		public FileState GetGraphcalcStateForPath(string path)
		{
			List<FileEntry> current = CacheEntries;
			string ext = ".graphcalc";
			string deletedExt = ext + FileOperations.DeletedSuffix;

			// Strips either extension so both forms reduce to one base. For example,
			// "x.graphcalcdeleted" becomes "x", which gives "x.graphcalc" and
			// "x.graphcalcdeleted".
			string barePath = path.RemoveSuffix(ext, false).RemoveSuffix(deletedExt, false);
			string regPath = barePath + ext;
			string deletedPath = barePath + deletedExt;

			// Before the first scan finishes there is no cache, so every file reports
			// DoesNotExist.
			if (current == null)
			{
				return FileState.DoesNotExist;
			}

			// Matches the full path exactly against the cached paths.
			FileEntry found = current.FirstOrDefault(entry => entry.FilePath == regPath);
			FileEntry foundDeleted = current.FirstOrDefault(entry => entry.FilePath == deletedPath);

			if (found == null && foundDeleted == null)
			{
				return FileState.DoesNotExist;
			}
			else if (found == null)
			{
				return FileState.Deleted;
			}
			else if (foundDeleted == null)
			{
				return FileState.Exists;
			}
			else
			{
				return FileState.Replaced;
			}
		}

		bool _HaveClearedDeleted { get; set; }

		public FileModel()
		{
			// Starts a scan that removes leftover deleted files; it is not awaited.
			TaskAdditions.DoNotAwait(LoadEntriesFromFileSystem(true));
		}
	}

}
