/*
 * A settings screen for a window's table: it reads the table settings from the window model, lists
 * rows for them, and adds a row that copies the whole table to the clipboard. When the mode is
 * Ask, only the mode row appears; other modes add start, step and row-count rows plus an optional
 * reset row. The screen reloads on the table-settings-changed notification. After a successful
 * copy, the copy row turns into a message giving the copied row count.
 */
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal class TableSettingsContext : AbstractCalculatorSettingsScreenContext, ISave
    {
        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles("Table Settings");
        }

        public TableSettings TableSettings { get; set; }

        private void _SetupNotifications()
        {
            // Reload rebuilds the list, so a DidChangeTableSettings post, such as the one the
            // reset row is set up with, brings the new values onto the screen.
            WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, NotificationKey.DidChangeTableSettings, () => { Reload(); });
        }

        public TableSettingsContext(IGetWindowModel window)
            : base(window)
        {
            TableSettings = window.GetTableSettingsViaWM();
            // The window is kept only when it also implements ICopyText; otherwise this is null
            // and the copy action does nothing.
            _CopySource = window as ICopyText;
            _SetupNotifications();
        }

        /// <summary>
        /// The table that pushed this screen, whose rows "Copy entire table" copies.
        /// </summary>
        private ICopyText _CopySource { get; set; }

        /// <summary>
        /// The settings go into the window's "Tables" table with the rest of its tables.
        /// </summary>
        public void SaveToTable() => TableSettings.SaveWithWindowModelSource(this, false);

        public override IEnumerable<IListItem> GetRowsForModel()
        {
            var tableSettings = TableSettings;
            var mode = tableSettings.Mode;
            var modeRow = TableSettingsListItems.ModeRow(tableSettings);
            List<IListItem> result;
            if (mode == TableSettings.TableSettingsMode.Ask)
            {
                result = new List<IListItem> { modeRow };
            }
            else
            {
                var startXRow = TableSettingsListItems.StartXRow(tableSettings);
                var dXRow = TableSettingsListItems.DXRow(tableSettings);
                var nRowsRow = TableSettingsListItems.NRowsRow(tableSettings);

                result = new List<IListItem> { modeRow, startXRow, dXRow, nRowsRow };

                var resetRow = SettingsListItems.ReversibleReset(tableSettings, "table settings", NotificationKey.DidChangeTableSettings, true);
                // ReversibleReset may return null, and then no reset row is shown.
                if (resetRow != null)
                    result.Add(resetRow);
            }

            var copyRow = this.CopyListItem();
            result.Add(copyRow);

            return result;
        }

        private bool HasCopied => !string.IsNullOrWhiteSpace(this.LastCopyText);
        private string LastCopyText { get; set; }
        private IListItem CopyListItem()
        {
            if (this.HasCopied)
            {
                // Trailing whitespace is trimmed first so that a final newline is not counted; for
                // example, "1\t2\n3\t4\n" gives a count of 2.
                var lines = this.LastCopyText.TrimEnd().SplitIntoLines().Count();
                return ListItems.Drawer(new TextWithHint("row".PluralString(lines, true) + " copied!",
                    "You can paste into a dataset (on the equations tab, in stats mode), or into another app,"));

            }
            else
            {
                return ListItems.Selectable<TableSettingsContext>("Copy entire table", ctx =>
                    {
                        var copy = _CopySource?.CopyText();
                        // An empty or blank result leaves the clipboard and LastCopyText
                        // unchanged, so the row stays selectable.
                        if (!string.IsNullOrWhiteSpace(copy))
                        {
                            WJOperatingSystem.Current.SetCopyPasteBufferContents(copy, this);
                            LastCopyText = copy;
                            ctx.Reload();
                        }
                    });
            }



        }
    }
}
