/*
 * Builds the Save screen as a list of rows. One row is offered per default filename, which comes
 * from each nonempty equation, or "no_equations" if there are none. Each row's label comes from
 * the file's current state. Tapping a row either opens save options for a file that was just
 * replaced or starts a save, and the SavingAs name stops a repeat save of the same name. Fixed
 * rows follow for typing a filename, copying the serialized state to the copy/paste buffer, and
 * the file path. The list reloads when the load-from-disk notification fires rather than on
 * resume.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Contexts.LoadSave;
using Zenmerio.Calculator.Core.Expressions.User;

namespace Zenmerio.Calculator.Core.Contexts
{
    class SaveContext : WindowModelListScreenContext, IPathCopied
    {
        private bool _PathCopied;

        /// <summary>
        /// The name a save is running for, so repeated taps on it start no second save.
        /// </summary>
        private string SavingAs { get; set; }

        public bool PathCopied()
        {
            return _PathCopied;
        }

        public void SetPathCopied(bool value)
        {
            _PathCopied = true;
        }

        public void SetupNotifications()
        {
            // The observer is tied to this context, and when disk and app settings finish loading
            // it calls ReloadWhenPossible.
            WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(
                this, NotificationKey.LoadedFromDiskAndAppSettings, () =>
                {
                    ReloadWhenPossible();
                });
        }

        public override ReloadType GetDefaultReloadTypeOnResume()
        {
            // No reload happens on resume, because reloads are driven by the notification
            // registered in SetupNotifications.
            return ReloadType.None;
        }

        /// <summary>
        /// This is a lazy iterator, so each enumeration reads the expression store again. With two
        /// nonempty equations it yields their two display names. With none, count stays 0 and it
        /// yields only "no_equations".
        /// </summary>
        public IEnumerable<string> GetDefaultFilenamesWithoutExtension()
        {
            int count = 0;
            var equationsTabType = this.GetGraphSettingsViaWM().EquationsTabType;
            var nonempty = this.GetExpressionStoreViaWM().AllNonempty(equationsTabType, true);
            foreach (var nonemptyName in nonempty)
            {
                string fullName =
                    nonemptyName.Equation.FullDisplayNameWithValue();
                yield return fullName;
                count += 1;
            }

            if (count == 0)
            {
                yield return "no_equations";
            }
        }

        public async Task RowTappedFor(
            string rawFilename, bool escapeFirst, FileState state)
        {
            // A file replaced earlier is not saved again here. The tap opens SaveOptionsContext
            // for that name instead.
            if (state == FileState.Replaced)
            {
                var myself = this;
                var soc = new SaveOptionsContext(myself, rawFilename);
                this.Push(soc);
            }
            else
            {
                if (SavingAs != rawFilename)
                {
                    // SavingAs is set before the await, so further taps on the same name while the
                    // save runs fall through and start nothing.
                    SavingAs = rawFilename;
                    await FileModel.UserFiles.SaveAs(this,
                        rawFilename, escapeFirst,
                        delegate (Zenmerio.Common.IStore st)
                        {
                            FileContext f = this.FindAncestor<FileContext>();
                            if (f != null)
                            {
                                f.UpdateLastAction("You saved as " + rawFilename);
                            }

                            this.Pop();
                            TaskAdditions.DoNotAwait(FileModel.UserFiles.LoadEntriesFromFileSystem(false));
                        });
                }
            }
        }


        public SaveContext(IGetWindowModel window) : base(window)
        {
            SetupNotifications();
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles(
                "Save" 
                );
        }

        public IListItem GetEnterNameListItem()
        {
            return ListItems.Selectable<SaveContext>("Enter filename",
                delegate(SaveContext ctx)
                {
                    ctx.Push(new EnterFilenameSaveContext(ctx));
                });
        }

        /// <summary>
        /// Serializes the local tables to text and hands it to the operating system's copy/paste
        /// buffer.
        /// </summary>
        void SaveCalculatorStateToBuffer()
        {
            string text =
                this.GetSerializedLocalTables();

            WJOperatingSystem.Current.SetCopyPasteBufferContents(text, this);
        }

        TextWithHint GetCopyPasteBufferTextWithHint()
        {
            string text = 
                "Save to copy/paste buffer";
            var result = new TextWithHint(text, null);
            return result;
        }

        IListItem GetCopyPasteBufferListItem()
        {
            return ListItems.Selectable<SaveContext>(GetCopyPasteBufferTextWithHint(),
                delegate (IListItem itm, SaveContext ctx)
                {
                    ctx.SaveCalculatorStateToBuffer();
                    // After copying, the row's own text changes to a confirmation and a hint, so
                    // feedback appears in place.
                    itm.TryUpdateTwh("Saved to buffer!", "You can paste into email, for example, or a text editor.",
                        true);
                });
        }

        /// <summary>
        /// Rows are yielded lazily: one row per default name, then three fixed rows for entering a
        /// name, copying to the buffer, and the file path.
        /// </summary>
        public override IEnumerable<IListItem> GetRowsForModel()
        {
            var names = GetDefaultFilenamesWithoutExtension();
            foreach (string rawName in names)
            {
                // File state is looked up under the stored filename from GetFilename, while the
                // save itself is given the raw name with escapeFirst set to true.
                string storeName = FileModel.GetFilename(rawName, true);
                var state = FileModel.UserFiles.GetGraphcalcStateForName(storeName);
                var twh = GetSaveTwh(rawName, state);
                // Each delegate captures its own rawName and the state that was read when the row
                // was built, so a tap acts on the state shown in the label.
                yield return ListItems.Selectable<SaveContext>(twh, delegate (SaveContext ctx)
                {
                    TaskAdditions.DoNotAwait(ctx.RowTappedFor(rawName, true, state));
                });
            }

            yield return GetEnterNameListItem();
            yield return GetCopyPasteBufferListItem();
            // The File Path row goes through GetOrCreateListItem under the "File Path" key, so its
            // item is created by the factory only when one is not already there.
            yield return GetOrCreateListItem("File Path", () => LoadSaveListItems.CreateFolderListItem(this));
        }

        private TextWithHint GetSaveTwh(string rawName, FileState state)
        {
            // The label follows the file state. For example, an existing file "x" reads "Replace
            // existing x", and any state not listed falls back to "Save as".
            switch (state)
            {
                case FileState.DoesNotExist:
                case FileState.Deleted:
                    return new TextWithHint("Save as " + rawName, null);
                case FileState.Exists:
                    return new TextWithHint("Replace existing " + rawName, null);
                case FileState.Replaced:
                    return new TextWithHint("You've replaced " + rawName, "tap for options");
                default:
                    return new TextWithHint("Save as " + rawName, null);
            }
        }

        public override Zenmerio.Common.Graphics.Bars.BarPositioningStrategy GetAdPositioningStrategy()
        {
            return Zenmerio.Common.Graphics.Bars.BarPositioningStrategies.BottomFixed;
        }
    }
}
