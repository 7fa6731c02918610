/*
 * Lists the user's saved .graphcalc files and lets the user load one, peek into one or return to
 * the tables held before the last load. A row tap snapshots the current tables, reads the file
 * into a fresh TableCache and posts TablesLoadedFromFile on the main thread; tapping the row of
 * the file just loaded reposts the snapshot instead. The info button opens a PeekContext over the
 * loaded store. After a peek deletes a file, its row stays hidden for a second and the last-action
 * row offers the undelete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;
using Zenmerio.DataLayer.UserData;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal class LoadContext: WindowModelListScreenContext, LoadSave.IPathCopied, IGetLastAction
    {
        public LoadContext(IGetWindowModel source) : base(source)
        {
        }

        #region IPathCopied
        private bool _PathCopied;


        public bool PathCopied()
        {
            return _PathCopied;
        }

        public void SetPathCopied(bool value)
        {
            _PathCopied = true;
        }

        #endregion

        #region undelete
        /// <summary>
        /// The file a peek just deleted; its row stays hidden for a moment and it can be undeleted.
        /// </summary>
        public string LastDeletedPath { get; set; }

        /// <summary>
        /// Path of the last load, or null after returning to the snapshot; it decides the row texts
        /// and what a row tap does.
        /// </summary>
        private string _MostRecentlyLoadedPath;


        /// <summary>
        /// Clears LastDeletedPath and the last-action text before the move, so the undelete row is
        /// not offered again while the move runs; the list reloads once the move completes.
        /// </summary>
        public void UndeleteLastDeleted()
        {
            var path = LastDeletedPath;
            if (String.IsNullOrWhiteSpace(path))
                return;

            LastDeletedPath = "";
            this.UpdateLastAction("");

            Action continuation = () => { this.ReloadWhenPossible(); };

            FileModel.UserFiles.MoveToBackup(path, false, true, true,
                continuation.HandleExceptions(ErrorHandling.BreakPoint)).DoNotAwait();
        }

        /// <summary>
        /// Stamped with text and time by UpdateLastAction; the hidden-row window in GetRowsForModel
        /// is measured from its ActionTime.
        /// </summary>
        private LastAction _LastAction { get; } = new LastAction("");

        public LastAction GetLastAction()
        {
            return _LastAction;
        }

        #endregion

        /// <summary>
        /// Reloads the list whenever the current screen changes, such as on return from a
        /// PeekContext.
        /// </summary>
        public void SetupNotifications()
        {
            WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, NotificationKey.CurrentScreenChanged,
                () => { this.ReloadWhenPossible(); });
        }

        #region IHasTitleBar

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.WithButtons("Load", "Refresh");
        }

        /// <summary>
        /// The title bar's Refresh button rescans the file system; the list is rebuilt from
        /// FileModel.UserFiles.CacheEntries.
        /// </summary>
        public override void RightButtonPressed()
        {
            FileModel.UserFiles.LoadEntriesFromFileSystem(false).DoNotAwait();
        }

        #endregion

        private TableCache _CachePreviousState { get; set; }

        /// <summary>
        /// Snapshot of the tables as they were before a load, the state a second tap on the loaded
        /// row returns to.
        /// </summary>
        private void CloneCurrentTables()
        {
            var tables = new TableCache(this.GetTablesViaWM());
            _CachePreviousState = tables;
        }

        /// <summary>
        /// Reads the file into a new, empty TableCache rather than the live tables, so a peek does
        /// not change the current state; the completion may run off the main thread.
        /// </summary>
        public void HandleLoad(string path, Action<IStore, TableCache> completion)
        {
            var store = Stores.FileFromPath(WJOperatingSystem.Current.FileSystem, path, true);
            var cache = new TableCache();
            Action<IStore> loadCompletion = st =>
            {
                completion(st, cache);
            };
            store.Load(null, cache.GetAllTables(), loadCompletion);
        }

        public void LoadFromPath(string path)
        {
            // Must run before the load so the snapshot holds the pre-load state.
            CloneCurrentTables();

            Action<IStore, TableCache> loadCompletion = (st, cache) =>
                { AnyThreadHandleLoadCompletion(cache, path); };

            HandleLoad(path, loadCompletion);
        }

        public void PeekLoadFromPath(string path)
        {
            Action<IStore, TableCache> loadCompletion = (st, cache) =>
                { AnyThreadHandlePeek(st, cache, path); };

            this.HandleLoad(path, loadCompletion);
        }

        /// <summary>
        /// Does nothing until a file has been loaded through LoadFromPath, because only that sets
        /// the snapshot.
        /// </summary>
        public void LoadFromCache()
        {
            var tables = _CachePreviousState;
            if (tables != null)
                HandleLoadCompletion(tables, null);
        }

        /// <summary>
        /// The AnyThread methods hop to the main thread before touching the UI or the notification
        /// center.
        /// </summary>
        public void AnyThreadHandleLoadCompletion(TableCache cache, string path)
        {
            this.PerformOnMainThread(() =>
            {
                HandleLoadCompletion(cache, path);
            });
        }

        public void AnyThreadHandlePeek(IStore store, TableCache cache, string path)
        {
            this.PerformOnMainThread(() =>
            {
                var peekContext = new PeekContext(this, store, cache, path);
                this.Push(peekContext);
            });
        }

        /// <summary>
        /// A null path comes from LoadFromCache and clears the loaded marker, so every row reads
        /// "Load from" again.
        /// </summary>
        public void HandleLoadCompletion(TableCache tables, string path)
        {
            _MostRecentlyLoadedPath = path;
            RecursionChecker.Check(this);

            WJNotificationCenter.DefaultCenter.Post(NotificationKey.TablesLoadedFromFile, this, tables);

            this.ReloadWhenPossible();
        }

        /// <summary>
        /// Example: load a.graphcalc, then tap it again and the snapshot from before that load is
        /// reposted; tapping b.graphcalc instead takes a new snapshot and loads b.
        /// </summary>
        private void CellSelectedForPath(string path)
        {
            if (_MostRecentlyLoadedPath == path)
                LoadFromCache();
            else
                LoadFromPath(path);
        }

        public override ReloadType GetDefaultReloadTypeOnResume()
        {
            return ReloadType.ListViewRowsKeepCachedElements;
        }

        /// <summary>
        /// The file name without extension is unescaped for display; both text getters are
        /// closures, so the texts follow _MostRecentlyLoadedPath on every redraw.
        /// </summary>
        private TextWithHint CreateLoadTextWithHint(string path)
        {
            var justFileName = PathProvider.Current.GetFileNameWithoutExtension(path);
            var escaping = CustomEscapings.HumanFriendlyFilenameManyToOne;
            var visibleName = escaping.Unescape(justFileName);
            Func<string> loadText = () =>
            {
                if (_MostRecentlyLoadedPath == path)
                    return "Loaded from " + visibleName;

                return "Load from " + visibleName;
            };
            Func<string> subtitleGetter = () =>
            {
                var tapVerb = WJOperatingSystem.Current.TapVerb();
                if (_MostRecentlyLoadedPath == path)
                    return $"{tapVerb} to return to state prior to loading";

                return "";
            };
            return new TextWithHint(loadText, subtitleGetter);
        }

        /// <summary>
        /// Rows are yielded lazily; FileModel.UserFiles.CacheEntries is null until the files have
        /// been scanned, which shows a placeholder row.
        /// </summary>
        public override IEnumerable<IListItem> GetRowsForModel()
        {
            var _entries = FileModel.UserFiles.CacheEntries;

            if (_entries == null)
            {
                yield return ListItems.Text("Finding files . . .");
            }
            else
            {
                int count = 0;
                var _entryPaths = _entries.Select(entry => entry.FilePath);
                foreach (var path in _entryPaths)
                {
                    // Only files ending in graphcalc are listed, except the single-window default
                    // file.
                    if (path.EndsWithInvariant("graphcalc"))
                        if (!path.EndsWithInvariant(Filenames.SingleWindowSystemDefaultGraphcalcFilenameWithExtension))
                        {
                            // Example: a peek deletes x.graphcalc; for the next 1000 ms after the
                            // last action its row is skipped, then it appears again.
                            if (path != LastDeletedPath || GetLastAction().ActionTime.MillisecondsBeforeNow() >= 1000)
                            {
                                var loadItem = ListItems.Selectable(CreateLoadTextWithHint(path),
                                    () => { CellSelectedForPath(path); });

                                loadItem.SetAccessoryType(AccessoryType.InfoButton);

                                // The info button opens a peek instead of a load.
                                loadItem.SetAccessoryAction<LoadContext>(ctx => { ctx.PeekLoadFromPath(path); });

                                yield return loadItem;
                                count++;
                            }
                        }
                }
                // Counts only listed rows, so a folder holding just the default file still shows
                // the not-found message with the save directory.
                if (count == 0)
                {
                    var directory = FileModel.GetDefaultSaveDirectory();
                    yield return ListItems.Text("no .graphcalc files found at " + directory);
                }
            }

            var platform = CalculatorAppEnvironment.GetPlatformCalculatorApp();
            foreach (var item in platform.GetLoadContextListItems())
            {
                yield return item;
            }

            // The folder row is created once and then reused from the context's item cache.
            yield return this.GetOrCreateListItem("File Path", () => LoadSaveListItems.CreateFolderListItem(this));
            // Null when there is no last action to show; tapping it undeletes the last deleted
            // file.
            var lastActionItem = ListItems.LastAction(this, " Tap to undelete.");
            if (lastActionItem != null)
            {
                lastActionItem.SetSelectionAction(UndeleteLastDeleted);
                yield return lastActionItem;
            }
        }

        public override BarPositioningStrategy GetAdPositioningStrategy()
        {
            return BarPositioningStrategies.BottomFixed;
        }
    }
}
