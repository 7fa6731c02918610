/*
 * Factory for stores: a lazily created shared non-saving store, in-memory stores, and file stores
 * built from a full path or from a directory and file name. PreloadedFile creates a file store
 * already marked Loaded with SavedValue set, so its first load parses the given text without
 * touching disk.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Common.UserData;

namespace  Zenmerio.DataLayer.UserData
{

		public static class Stores
		{
			public static IStore NonSaving
			{
				get
				{
					if (_NonSaving == null)
					{
						_NonSaving = new NonSavingStore();
					}
					return _NonSaving;
				}
			}
			private static IStore _NonSaving { get; set; }

			/// <summary>
			/// A store made this way has null SaveContents, so loading it fills no tables.
			/// </summary>
			public static MemoryStore Memory(StoreLoadState loadState = StoreLoadState.NotStartedCanDoGlobalLoad)
			{
				return new MemoryStore(loadState);
			}

			public static MemoryStore Memory(string content)
			{
				return new MemoryStore(content);
			}

            public static FileStore FileFromPath(System.IO.Abstractions.IFileSystem fileSystem, string path, bool needToLoad = true)
            {
                // Splits the path with the injected file system's Path, whereas PreloadedFile
                // splits it with PathProvider.Current.
                string directoryPath = fileSystem.Path.GetDirectoryName(path);
                string filename = fileSystem.Path.GetFileName(path);
                return FileFromPathComponents(fileSystem, directoryPath, filename, needToLoad);
            }

            public static FileStore FileFromPathComponents(System.IO.Abstractions.IFileSystem fileSystem, string directoryPath, string filename, bool needToLoad)
			{
				return new FileStore(fileSystem, directoryPath, filename, needToLoad);
			}

            public static FileStore PreloadedFile(System.IO.Abstractions.IFileSystem fileSystem, string path, string contents)
            {
                var provider = Zenmerio.Common.PathProvider.Current;
                string directoryPath = provider.GetDirectoryName(path);
                string fileName = provider.GetFileName(path);
                FileStore store = FileFromPathComponents(fileSystem, directoryPath, fileName, false);
                // Setting SavedValue after construction is enough, because a false needToLoad
                // already left the store Loaded.
                store.SavedValue = contents;
                return store;
            }
        }


}
