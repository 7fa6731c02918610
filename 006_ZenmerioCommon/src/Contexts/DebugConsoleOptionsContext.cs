/*
 * Lists the debug console's options: a Clear row and one on/off row for each known debug tag. Each
 * tag row reads and writes the shared CommonDebug.ShowingTags set through closures, so toggling a
 * row changes which tags the console shows.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Common.Contexts {
    public class DebugConsoleOptionsContext : ListScreenContext {
        /// <summary>
        /// The console that opened these options; the rows below act on static CommonDebug state
        /// instead.
        /// </summary>
        public DebugConsoleContext Console { get; set; }

        public DebugConsoleOptionsContext(DebugConsoleContext console)
            : base() {
            Console = console;
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard) {
            return TitleBarInfos.FromTitles("Debug console options");
        }

        public override IEnumerable<IListItem> GetRowsForModel() {
            yield return ListItems.Selectable("Clear",
                () => {
                    CommonDebug.ClearDebugConsole();
                });
            List<string> tags = CommonDebug.GetAllTags();
            foreach (string tag in tags) {
                // Each getter and setter closes over the current loop's tag, so every row toggles
                // its own tag.
                var getter = new Func<bool>(() => CommonDebug.ShowingTags.Contains(tag));
                var setter = new Action<bool>(
                    (b) => {
                        if (b) {
                            CommonDebug.ShowingTags.Add(tag);
                        }
                        else {
                            CommonDebug.ShowingTags.Remove(tag);
                        }
                    });
                // A null tag is labelled "null" so its row still has text.
                TextWithHint text = new TextWithHint(tag ?? "null", null, float.NaN, null);
                BooleanSettingsListItem item = new BooleanSettingsListItem(getter, setter, text, AccessoryType.None);
                yield return item;
            }
        }
    }
}
