/*
 * Persists a table group as one JSON text file through an injected file system and keeps the last
 * text written or read in SavedValue. Save skips the write when the new text equals SavedValue.
 * Load reads the file once and after that refills tables from SavedValue. All file work goes
 * through PerformOrEnqueue: TryPerform runs an operation at once when it can raise the IOBusyCount
 * guard to 1, and otherwise the operation goes on a concurrent queue that CheckQueue drains one
 * operation at a time. Changing the directory or file name resets the load state so the next load
 * reads the disk again.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Resources;
using Zenmerio.Common.UserData;
using System.Threading.Tasks;
using System.Runtime;
using System.IO.Abstractions;
using ITable = Zenmerio.DataLayer.SQLite.ITable;

namespace Zenmerio.DataLayer.UserData
{
	public class FileStore : Store, IDebugString
	{

		private string _ExistingDirectoryPath;
		private string _SubdirectoryPath;
		private string _Filename;
		private StoreLoadState _LoadState { get; set; }
		/// <summary>
		/// Counts callers holding the I/O slot. Only the caller that raises it from 0 to 1 may run
		/// _Perform, and a finally block undoes every increment.
		/// </summary>
		private int IOBusyCount { get; set; }
		private readonly object _BusyLock = new object();

        /// <summary>
        /// Joins the directory and the file name with PathProvider.Current; SubdirectoryPath does
        /// not enter the result.
        /// </summary>
        public string FullPath()
        {
			string dir = _ExistingDirectoryPath;
			string filename = _Filename;
			var provider = PathProvider.Current;
			string result = provider.Combine(dir, filename);
			return result;
		}

		public override Uri GetUri()
		{
			return new Uri(FullPath ());
		}

        /// <summary>
        /// Passes the name through StringAdditions.RemoveSuffix for graphcalc and then appends
        /// graphcalcdeleted.
        /// </summary>
        public static string GetDeletedPathFor(string filePathOrName)
		{
			return StringAdditions.RemoveSuffix(filePathOrName, "graphcalc", false) + "graphcalcdeleted";
		}


		public override StoreLoadState GetLoadState()
		{
			return _LoadState;
		}

		private ConcurrentQueue<FileIOOperation> Queue { get; set; } = new ConcurrentQueue<FileIOOperation>();

        private readonly System.IO.Abstractions.IFileSystem _FileSystem;

		/// <summary>
		/// The property setters below set the state to NotStartedCanDoGlobalLoad. A false
		/// needToLoad then marks the store Loaded, so the first load parses SavedValue instead of
		/// reading the file; the order of these steps matters.
		/// </summary>
		public FileStore(System.IO.Abstractions.IFileSystem fileSystem, string existingDirectoryPath, string filename, bool needToLoad)
		{
            _FileSystem = fileSystem;
			ExistingDirectoryPath = existingDirectoryPath;
			Filename = filename;
			if (!needToLoad)
			{
				_LoadState = StoreLoadState.Loaded;
			}

		}

		public override void InitialLoad(Dictionary<string, ITable> tableDictionary, Action<IStore> completion)
		{
            // Loads only while the state holds the enum's zero value. In any other state it
            // returns without calling completion.
            if (_LoadState == 0)
            {
                LoadTableGroup(tableDictionary, completion);
            }
		}

        public string ExistingDirectoryPath
        {
            get
            {
                return _ExistingDirectoryPath;
            }
            set
            {
                // Only a real change resets the state, whereas Filename resets on every
                // assignment.
                if (value != _ExistingDirectoryPath)
                {
                    _ExistingDirectoryPath = value;
                    _LoadState = StoreLoadState.NotStartedCanDoGlobalLoad;
                }
            }
        }

        public string SubdirectoryPath
        {
            get
            {
                return _SubdirectoryPath;
            }
            set
            {
                if (value != _SubdirectoryPath)
                {
                    _SubdirectoryPath = value;
                    _LoadState = StoreLoadState.NotStartedCanDoGlobalLoad;
                }
            }
        }

        public string Filename
        {
            get
            {
                return _Filename;
            }
            set
            {
                _Filename = value;
                _LoadState = StoreLoadState.NotStartedCanDoGlobalLoad;
            }
        }

        /// <summary>
        /// Last text written or read. Save compares new text against it to skip unchanged writes,
        /// and loads parse it into tables.
        /// </summary>
        public string SavedValue;

        private string DebugString { get; set; }

		private void AppendToDebugString(params object[] info)
		{
            DateTime dt = DateTime.Now;
			// Milliseconds within the current minute: 12.345 seconds past the minute gives 12345,
			// and the count wraps every 60000.
			int millis = dt.Second * 1000 + dt.Millisecond;

			string debugMessage = millis.ToString() + " " + CommonDebug.CombineDebugString(info) + Environment.NewLine;
			DebugString += debugMessage;
		}

        public override bool Save<TTable>(Dictionary<string, TTable> tables, System.Collections.Generic.Dictionary<string, ITable> inTableGroup, System.Action<IStore> completion = null)
		{
			string path = FullPath();
			string saveString = TableGroupJsonHelper.StringForSaving(tables, inTableGroup);
			string prev = SavedValue;
			// SavedValue is updated synchronously before the write is queued, so a second
			// identical Save returns false even if the first write has not reached disk yet. When
			// nothing changed, completion is not called.
			bool result = (saveString != prev);
			if (result)
			{
				SavedValue = saveString;
				// Completion is called from _Perform after WriteAllText finishes, on a thread-pool
				// task.
				FileIOOperation fileIOOperation = new FileIOOperation(path, saveString, FileIOOperationType.Save, completion);
				AppendToDebugString(this, "enqueuing save");
				PerformOrEnqueue(fileIOOperation).DoNotAwait();
			} else
			{
				AppendToDebugString(this, "nothing to save");
			}

			return result;
		}

        public override void Load(ITable table, System.Collections.Generic.Dictionary<string, ITable> inTableGroup, Action<IStore> completion = null)
		{
			LoadTableGroup(inTableGroup, completion);
		}

		public override string ToString()
		{
			return "FileStore: " + Filename;
		}

        public string ToDebugString()
		{
			return ToString();
		}

        /// <summary>
        /// Parses SavedValue into the tables, marks the store Loaded and then calls completion. A
        /// null SavedValue fills nothing but still marks the store Loaded.
        /// </summary>
        public void AnyLoadCompletion(Dictionary<string, ITable> inTableGroup, Action<IStore> rawCompletion)
		{	
			string contents = SavedValue;
            TableGroupJsonHelper.FillTableGroup(inTableGroup, contents);
			_LoadState = StoreLoadState.Loaded;
			rawCompletion.SafeInvoke(this);
		}

        public void LoadTableGroup(Dictionary<string, ITable> inTableGroup, Action<IStore> completion)
        {
            if (_LoadState == StoreLoadState.NotStartedCanDoGlobalLoad)
            {
                // The state moves to Loading before the read is queued, so later calls take the
                // last branch instead of starting a second read.
                _LoadState = StoreLoadState.Loading;
                string path = FullPath();
                FileIOOperation op = new FileIOOperation(path, null, FileIOOperationType.Load);
                // Copies the text the read put into op.Contents into SavedValue and fills the
                // tables. Exceptions go to CommonDebug.Ignore and are then rethrown.
                Action<IStore> loadCompletionRawHandler = (store) =>
                {
                    try
                    {
                        string contents = op.Contents;
                        SavedValue = contents;
                        AnyLoadCompletion(inTableGroup, completion);
                    }
                    catch (Exception e)
                    {
                        CommonDebug.Ignore(e);
                        throw;
                    }
                };
                op.Completion = loadCompletionRawHandler;
                PerformOrEnqueue(op).DoNotAwait();
            }
            else if (_LoadState == StoreLoadState.Loaded)
            {
                AnyLoadCompletion(inTableGroup, completion);
            }
            else
            {
                // In Loading or any other state, a no-op operation is queued. Its completion runs
                // with this store once it is performed, but it does not fill the tables passed
                // here.
                FileIOOperation op = new FileIOOperation(null, null, FileIOOperationType.None, completion);
                PerformOrEnqueue(op).DoNotAwait();
            }
        }


		private async Task CheckQueue()
		{
			// The unlocked zero check is only a filter; the increment under _BusyLock decides who
			// runs. A caller that lands above 1 just decrements. After each pass the method
			// recurses until the queue is empty or another operation holds the slot.
			if (IOBusyCount == 0 && !Queue.IsEmpty)
			{
				try
				{
					int busyCount;
					lock (_BusyLock) { busyCount = ++IOBusyCount; }
					if (busyCount == 1)
					{
						FileIOOperation op;
						if (Queue.TryDequeue(out op))
						{
							await _Perform(op);
						}
					}
				}
				finally
				{
					lock (_BusyLock) { IOBusyCount--; }
				}
				await CheckQueue();
			}
		}

		private async Task _Perform(FileIOOperation op)
		{
			await Task.Run(() =>
			{
				IFileSystem fileSystem = _FileSystem;
				FileIOOperationType type = op.OperationType;
				string path = op.Path;
				switch (type)
				{
					case FileIOOperationType.Save:
						{
							string contents = op.Contents;
							fileSystem.File.WriteAllText(path, contents);
							CommonDebug.RecordOperation(ToString(), "saved");
							op.Completion.SafeInvoke(this);
							break;
						}
					case FileIOOperationType.Load:
						{
							// A load on a store already marked Loaded does nothing, and its
							// completion is not called.
							if (_LoadState != StoreLoadState.Loaded)
							{
                                string existingDirectoryPath = ExistingDirectoryPath;
                                var fileSystem2 = _FileSystem;
                                var dir = fileSystem2.Directory;
                                string currentDirectory = dir.GetCurrentDirectory();
                                var path2 = fileSystem2.Path;
                                // path already comes from FullPath. Path.Combine returns it
                                // unchanged when it is rooted and otherwise joins it to the
                                // directory again.
                                string absolutePath = path2.Combine(existingDirectoryPath, path);
                                var f = fileSystem.File;
                                string contents = "";
                                // A missing file yields empty text, which loads no tables.
                                if (f.Exists(absolutePath))
								{
									contents = fileSystem.File.ReadAllText(absolutePath);
								}
                                op.Contents = contents;
								SavedValue = contents;
                                op.Completion.SafeInvoke(this);
                                break;
							}
							break;
						}
					case FileIOOperationType.None:
						{
							op.Completion.SafeInvoke(this);
							break;
						}
				}
			});
		}

		/// <summary>
		/// Returns true if _Perform was run. That call is awaited while the busy count is held,
		/// so the write does not overlap later work.
		/// </summary>
		public async Task<bool> TryPerform(FileIOOperation op)
		{
			// The whole check runs on a thread-pool task. A false result means another operation
			// held the slot, and the caller must queue op.
			var result = await Task.Run(async () =>
			{
				CommonDebug.RecordOperation(this, "attempting perform", op);
				bool result2 = false;
				if (IOBusyCount == 0)
				{
					{
						try
						{
							int busyCount;
							lock (_BusyLock) { busyCount = ++IOBusyCount; }
							if (busyCount == 1)
							{
								result2 = true;
								CommonDebug.RecordOperation(this, "performing", op);
								await _Perform(op);
							}
							else
							{
								CommonDebug.RecordOperation("inner busy check failed");
							}


						}
						finally
						{
							lock (_BusyLock) { IOBusyCount--; }
						}

					}

				}
				else
				{
					CommonDebug.RecordOperation(this, "busy; waiting");
				}
				return result2;
			});
			return result;
		}

		private async Task PerformOrEnqueue(FileIOOperation op)
		{
			// When the slot was busy the operation is queued. In both cases CheckQueue then drains
			// anything waiting, including items queued by other callers.
			bool spawnedNewThread = await TryPerform(op);
			if (!spawnedNewThread)
			{
				CommonDebug.RecordOperation(ToString(), "Queueing", op.OperationType);
				Queue.Enqueue(op);
			}
			await CheckQueue();
		}

        public override FuzzyBool TableExists(string tableName, Dictionary<string, ITable> frontEndTables)
        {
            // Before loading finishes the answer is Maybe, because the file's tables are not yet
            // known.
            if (_LoadState == StoreLoadState.Loaded)
            {
                return Store.FrontEndHasTable(tableName, frontEndTables);
            }
            return FuzzyBool.Maybe;
        }
    }
}
