/*
 * Builds a test menu of list rows in four titled sections. The first section holds rows that push
 * list-behaviour test screens, the second holds drawer rows for each accessory type, and the last
 * two hold plain text rows. UseScrollList is set from the constructor and handed to every test
 * screen pushed from section one. It also sets the list model's scroll element and picks the
 * title. The title-bar "reload" button natively reloads the current list model, and accessory taps
 * push an info screen that reports how the OS handles back buttons.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
namespace Zenmerio.Calculator.Core.Contexts
{
    using Common;
    using Common.Contexts;
    using Common.Debugging;
    using Common.Graphics;
    using Common.Graphics.ListView;
    using Common.Navigation;
    using System.Collections.Generic;

    public class ExperienceTestListScreenContext : ActionListScreenContext
    {
        /// <summary>
        /// Copied into each child test context and applied to model.UseScrollElement after every
        /// model create or update.
        /// </summary>
        public bool UseScrollList { get; set; }

        /// <summary>
        /// Only the second argument is kept, and it seeds UseScrollList.
        /// </summary>
        public ExperienceTestListScreenContext(IWindowContext mc, bool avoidReloads)
        {
            UseScrollList = avoidReloads;
        }

        private IListItem SectionTitle(int n)
        {
            return ListItems.SectionTitle($"Section {n}");
        }

        public IScreenContext InfoContext()
        {
            // Chooses which of the two explanation sentences the info screen shows, by comparing
            // the OS back-button type with OnScreen.
            bool needsOSBB = WJOperatingSystem.Current.GetBackButtonType() == BackButtonType.OnScreen;
            string osName = WJOperatingSystem.Current.OSName();
            string simpleOutcome = needsOSBB ? "returns true from NeedsOnScreenBackButton(), so we provide a title bar, with a back button, even though the title is empty." : "returns false from NeedsOnScreenBackButton().";
            string detailedAnswer = $"You tapped the accessoryButton.  The {osName} operating system {simpleOutcome}";
            return TextScreenContexts.FromContent(detailedAnswer);
        }

        DrawerModelListItem CreateTWHItem(AccessoryType accessory)
        {
            // Every row built here shares the same text and hint, so the accessory type is the
            // only visible difference between them.
            var item = ListItems.Drawer(new TextWithHint("text", "hint"), accessory);
            // Only the Other (checkmark) row gets a selection action; the other accessory types
            // test the accessory button alone.
            if (accessory == AccessoryType.Other)
            {
                var textAction = ContextActions.Push(() => TextScreenContexts.FromContent("tapped"));
                item.SetSelectionAction(textAction);
            }
            // Each accessory type, including None, gets this action, which pushes the screen built
            // by InfoContext.
            var accessoryAction = ContextActions.Push<ExperienceTestListScreenContext>(c => c.InfoContext());
            item.SetAccessoryAction(accessoryAction);
            return item;
        }

        private 
            IListItem PlainItem(int index)
        {
            return ListItems.Text($"Row {index}");
        }

        private IListItem RecursiveDrilldownItem()
        {
            // Reads UseScrollList when the push happens and passes null for the window context, so
            // each pushed copy builds the same menu again.
            return ListItems.PushContext(DrawerModels.SettingsText("Push another context like me"), () => new ExperienceTestListScreenContext(null, this.UseScrollList));
        }

        private IListItem ScrollDrilldownItem()
        {
            var m = DrawerModels.SettingsText("Test scrolling");
            // The flag is copied into a local, and the lambda captures that local, so a later
            // change to the property doesn't reach the pushed screen.
            bool scroll = this.UseScrollList;
            return ListItems.PushContext(m, () => new ListActionTestScreenContext(ListActionTestScreenContext.ListActionType.Scroll, scroll));
        }


        private IListItem SelectionDrillDownItem()
        {
            string label = "Test programmatic selection";
            bool scroll = this.UseScrollList;
            var item = ListItems.PushContext(label, () => new ListActionTestScreenContext(ListActionTestScreenContext.ListActionType.Select, scroll));
            return item;
        }

        private IListItem ResizeDrillDownItem()
        {
            string label = "Test resizing";
            bool scroll = this.UseScrollList;
            return ListItems.PushContext(label, () => new TestListResizingScreenContext(scroll));
        }

        private IListItem ReloadDrillDownItem()
        {
            string label = "Reloading";
            bool scroll = this.UseScrollList;
            return ListItems.PushContext(label, () => new TestListReloadingScreenContext(scroll));
        }

        /// <summary>
        /// The bare braces only group rows under their section title and don't affect the yielded
        /// order. The order is: title 1 with five drill-downs, title 2 with four accessory rows,
        /// title 3 with Row 1 to Row 3, then title 4 with a single "Row 1".
        /// </summary>
        public override IEnumerable<IListItem> GetRowsForModel()
        {
            yield return this.SectionTitle(1);
            {
                yield return this.ScrollDrilldownItem();
                yield return this.SelectionDrillDownItem();
                yield return this.RecursiveDrilldownItem();
                yield return this.ResizeDrillDownItem();
                yield return this.ReloadDrillDownItem();
            }

            yield return this.SectionTitle(2);
            {
                yield return this.CreateTWHItem(AccessoryType.None);
                yield return this.CreateTWHItem(AccessoryType.Submenu);
                yield return this.CreateTWHItem(AccessoryType.Other);
                yield return this.CreateTWHItem(AccessoryType.InfoButton);
            }
            // Inclusive bound: with max 3 the loop below yields "Row 1", "Row 2" and "Row 3".
            const int max = 3;
            yield return this.SectionTitle(3);
            {
                for (int i = 1; i <= max; ++i)
                {
                    yield return this.PlainItem(i);
                }
            }

            yield return this.SectionTitle(4);

            yield return this.PlainItem(1);
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            // The title reads "ScrollList" or "List", and the "reload" button is the one handled
            // by RightButtonPressed.
            string added = this.UseScrollList ? "ScrollList" : "List";
            return TitleBarInfos.WithButtons($"{added}", "reload", null);
        }

        public override void AfterCreateOrUpdateModel(IListViewModel model)
        {
            // The flag is set before the base hook runs, so it is already on the model when the
            // base code sees it.
            model.UseScrollElement = this.UseScrollList;
            base.AfterCreateOrUpdateModel(model);
        }

        public override void SelectItem(IListItem selectedItem, int position, object data)
        {
            base.SelectItem(selectedItem, position, data);

        }

        public override void RightButtonPressed()
        {
            this.GetListViewModel().NativeReload(false);
        }
    }
}
