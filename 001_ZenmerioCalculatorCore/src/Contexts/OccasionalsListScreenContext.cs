/*
 * Menu of three occasional test screens (web, gestures and system keyboard) under the title
 * "Occasionals". Each row pushes its test context when tapped, built by a factory lambda.
 */
using Zenmerio.Common;
namespace Zenmerio.Calculator.Core.Contexts
{
    using Common;
    using Common.Contexts;
    using Common.Graphics;
    using Common.Graphics.ListView;
    using Common.Graphics.Native;
    using System.Collections.Generic;

    public class OccasionalsListScreenContext : ActionListScreenContext
    {
        public OccasionalsListScreenContext() { }

        IListItem WebListItem()
        {
            // The factory runs at push time, so each tap gets a fresh web test context.
            return ListItems.PushContext(DrawerModels.SettingsText("Web"), () => Test.TestWebScreenContexts.Simple());
        }

        IListItem GesturesListItem()
        {
            return ListItems.PushContext(DrawerModels.SettingsText("Gestures"), () => new TestTapGestureScreenContext());
        }

        IListItem SystemKeyboardListItem()
        {
            return ListItems.PushContext(DrawerModels.SettingsText("System keyboard"), () => new TestSystemKeyboardScreenContext());
        }

        public override IEnumerable<IListItem> GetRowsForModel()
        {
            yield return this.WebListItem();
            yield return this.GesturesListItem();
            yield return this.SystemKeyboardListItem();
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles(new[] { "Occasionals" });
        }
    }
}
