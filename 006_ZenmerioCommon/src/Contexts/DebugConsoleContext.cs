/*
 * Shows the debug console's logged lines in a scrolling screen and keeps it scrolled to the bottom
 * as new text arrives. A DebugTextLogged notification calls Update, which, unless the screen is
 * paused, hands MainThreadUpdate to the main thread. MainThreadUpdate relays out the scroll
 * element only when LastUpdateTime is more than 400 ms old; otherwise it arms a timer that calls
 * Update again. The right button opens an options screen for this console, and the left button
 * copies every console line, joined with newlines, to the clipboard.
 */
using System;
using System.Linq;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Timers;

namespace Zenmerio.Common.Contexts {
    public class DebugConsoleContext : ScreenContext {

        public DebugConsoleModel Model { get; set; }

        public DebugConsoleContext(DebugConsoleModel model) {
            Model = model;
            // Subscribing here means every instance, including the shared Default one, reacts to
            // logged text from the moment it is constructed.
            SetupNotifications();
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard) {
            return TitleBarInfos.WithButtons("Debug Console", "Options", "Copy all");
        }

        public override void RightButtonPressed() {
            DebugConsoleOptionsContext ctx = new DebugConsoleOptionsContext(this);
            this.Push(ctx);
        }

        public override void LeftButtonPressed() {
            var elements = CommonDebug.DebugConsoleLines.SafeSelect(aStr => aStr.Text);
            string str = String.Join("\n", elements.ToArray());
            WJOperatingSystem.Current.SetCopyPasteBufferContents(str, this);
        }

        protected override IElement CreateElement() {
            return DebugConsoleElements.ConsoleContainer(null, Model);
        }

        

        public void MainThreadUpdate() {
            // Example: if LastUpdateTime was 150 ms ago, millisInCache is 150, so there is no
            // relayout now and a timer is made from 250 (400 - 150). The UpdateTimer null check
            // stops later calls in that window from making more timers.
            int millisInCache = LastUpdateTime.MillisecondsBeforeNow();
            if (millisInCache > 400) {
                // Clearing the timer lets a later early call arm a fresh one.
                UpdateTimer = null;
                ScrollElement scroll = GetScrollElement();
                if (scroll != null) {
                    scroll.ReLayoutInPlace(false);
                    // Bottom is set after the relayout so the newest line stays in view once the
                    // new content size is known.
                    scroll.SuggestedScroll = ScrollViewScrollModels.Bottom;
                    scroll.InvalidateAllTree(InvalidationType.FrameBackgroundDrawScroll);
                }
            }
            else if (UpdateTimer == null) {
                UpdateTimer = new Zenmerio.Common.Timers.Timer(
                    () => {
                        Update();
                    },
                    (400 - millisInCache), int.MaxValue);
            }
        }

        public ScrollElement GetScrollElement() {
            IElement cc = GetCacheElement();
            // Null when the cached element is missing or is not a ScrollElement; MainThreadUpdate
            // checks for that.
            return cc as ScrollElement;
        }

        public DateTime LastUpdateTime { get; set; }

        Timer UpdateTimer { get; set; }

        /// <summary>
        /// Can be called from any thread.  Distributed amongst the main thread.
        /// </summary>
        public void Update() {
            if (!IsPaused()) {
                // Updates that arrive while paused are dropped. The element work is moved onto the
                // main thread because this may be called from any thread.
                this.PerformOnMainThread(this.MainThreadUpdate, true);
            }
        }

        public void SetupNotifications() {
            var list = WJNotificationCenter.DefaultCenter;
            list.ConditionallyAddObserver(this, NotificationKey.DebugTextLogged, () => { this.Update(); });
        }

        public override ReloadType GetDefaultReloadTypeOnResume() {
            return ReloadType.Full;
        }
    }
}
