/*
 * A developer screen that records its own lifecycle callbacks (font size change, pause, resume,
 * disappearing) in an in-memory log and shows that log as text. Each instance has a Level, and
 * Drill pushes a new instance one level deeper, so the stack holds a numbered chain. Odd levels
 * report themselves as bookmarks, which the Bookmark button's pop-to-bookmark request can target.
 * The log view is cached when the element is created and is refreshed with the full log on every
 * resume.
 */
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Notifications;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.Contexts
{
    partial class LifecycleLoggingScreenContext : ScreenContext
    {
        /// <summary>
        /// This is the depth in the drill-down chain. The parameterless constructor leaves it at 0,
        /// which is even and so not a bookmark.
        /// </summary>
        public int Level { get; set; }

        public List<string> EventLog { get; set; }

        public string CombinedEventLog => string.Join("\n", EventLog);

        private void _Log(params object[] logUs)
        {
            var toLog = CommonDebug.CombineDebugString(logUs);
            EventLog.Add(toLog);
        }

        public LifecycleLoggingScreenContext()
        {
            // Both constructors go through here, so the list exists before the bookmark note or
            // any _Log call adds to it.
            EventLog = new List<string>();
        }
        public LifecycleLoggingScreenContext(int level)
            : this()
        {
            Level = level;

            if (IsBookmark())
                EventLog.Add("Odd levels are bookmarks");
        }

        public override void FontSizeSettingChanged()
        {
            _Log("FontSizeSettingChanged");
            base.FontSizeSettingChanged();
        }

        public override void OnPause()
        {
            _Log("OnPause");
            base.OnPause();
        }

        public TextElementModel CreateTextElementModel()
        {
            var element = new TextElementModel(CombinedEventLog);
            element.SetStyleSheet(StyleSheets.TextWithHint);
            return element;
        }

        /// <summary>
        /// Set in CreateElement and null until then, which the null-conditional calls in
        /// UpdateElement allow.
        /// </summary>
        private DrawerElement _CacheDrawerElement { get; set; }

        private void UpdateElement()
        {
            var element = this._CacheDrawerElement;
            var model = CreateTextElementModel();

            element?.SetDrawerModel(model);
            element?.Invalidate(InvalidationType.Draw | InvalidationType.Frame);
        }

        public override void OnResume()
        {
            _Log("OnResume");
            base.OnResume();
            // Refreshing after logging means the shown text already includes this OnResume entry.
            this.UpdateElement();

        }

        public override void OnDisappeared()
        {
            _Log("OnDisappeared");
            base.OnDisappeared();
        }

        protected override IElement CreateElement()
        {

            var model = CreateTextElementModel();

            // The result is cast to DrawerElement and kept, so UpdateElement can later set a new
            // model on it.
            var element = (DrawerElement)FamilyDrawers.Default.GetDrawerElement(null, model);
            this._CacheDrawerElement = element;

            var drill = new TestWrapperElementButtonModel("Drill", () => DrillDown());
            var pop = new TestWrapperElementButtonModel("Pop", () => this.Pop());
            var bookmark = new TestWrapperElementButtonModel("Bookmark", () => PopToBookmark());
            var reloading = new TestWrapperElementButtonModel("Reloading", () => PushReloadingContext());

            return TestWrapperElementWithButtons.FromContentAndButtonModels(null, element, drill, pop, bookmark, reloading);

        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles("Lifecycle Context " + Level);
        }

        public void DrillDown()
        {
            var next = new LifecycleLoggingScreenContext(this.Level + 1);
            this.Push(next);
        }

        public void PushReloadingContext()
        {
            var reload = new ReloadTestScreenContext();

            this.Push(reload);
        }

        public void PopToBookmark()
        {
            WJNotificationCenter.DefaultCenter.PostPopToBookmarkRequest(this);
        }

        public override bool IsBookmark()
        {
            // For example, levels 1 and 3 are bookmarks, while 0 and 2 are not.
            return Level % 2 == 1;
        }
    }
}
