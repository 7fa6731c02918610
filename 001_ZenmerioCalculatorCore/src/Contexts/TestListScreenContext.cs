/*
 * Builds a root list screen of test rows. GetRowsForModel yields four titled sections in a fixed
 * order: drill-down rows that push other test contexts, then text-with-hint rows for each
 * accessory type, then plain numbered rows. The UseScrollList flag, set from the constructor's
 * avoidReloads argument, is handed to every pushed test context and to the list view model, and it
 * picks the title bar text. The right title-bar button, labelled "reload", reloads the list
 * through its list view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Navigation;
namespace Zenmerio.Calculator.Core.Contexts
{
    public class TestListScreenContext : ListScreenContext
    {
        /// <summary>
        /// avoidReloads becomes UseScrollList, which decides whether the list view model uses a
        /// scroll element and whether the title reads "ScrollList" or "List".
        /// </summary>
        public TestListScreenContext(IWindowContext mc, bool avoidReloads)
        {
            UseScrollList = avoidReloads;
        }

        public bool UseScrollList
        {
            get;
            set;
        }
        IListItem SectionTitle(int n)
        {
            string title = "Section " + n;
            return ListItems.SectionTitle(title);
        }

        public IScreenContext InfoContext()
        {
            bool needsBack = WJOperatingSystem.Current.NeedsOnScreenBackButton();
            string osName = WJOperatingSystem.Current.OSName();
            // The message depends on the platform: when an on-screen back button is needed, it
            // explains that a title bar with a back button appears even though the title is empty.
            string needsText = needsBack ? "returns true from NeedsOnScreenBackButton(), so we provide a title bar, with a back button, even though the title is empty." : "returns false from NeedsOnScreenBackButton().";
            string text = "You tapped the accessoryButton.  The " + osName + " operating system " + needsText;
            IScreenContext result = TextScreenContexts.FromContent(text);
            return result;
        }
        /// <summary>
        /// Every row built here gets an accessory action that pushes InfoContext. Only Submenu rows
        /// also get a selection action, which pushes a plain "tapped" text screen.
        /// </summary>
        DrawerModelListItem CreateTWHItem(AccessoryType accessory)
        {
            DrawerModelListItem result = ListItems.Drawer(new TextWithHint("text", "hint"), accessory);

            if (accessory == AccessoryType.Submenu)
            {

                ContextAction action = new PushContextAction(
                    (s) => TextScreenContexts.FromContent("tapped"));

                result.SetSelectionAction(action);


            }

            // The lambda relies on receiving a TestListScreenContext; for any other type the `as`
            // cast yields null.
            ContextAction accessoryAction = new PushContextAction(
                (c) => (c as TestListScreenContext).InfoContext());

            result.SetAccessoryAction(accessoryAction);

            return result;
        }
        IListItem PlainItem(int index)
        {
            string text = "Row " + index;

            IListItem result = ListItems.Text(text);
            return result;
        }
        IListItem RecursiveDrilldownItem()
        {

            string text = "Push another context like me";
            var model = TextElementModels.SettingsPieceElementModel(text);

            // Each tap creates a fresh context with the same UseScrollList and a null window
            // context, so this row can be pushed again from every new copy.
            Func<IScreenContext> targetContext = () => new TestListScreenContext(null, UseScrollList);

            return ListItems.PushContext(model, targetContext);

        }
        IListItem ScrollDrilldownItem()
        {
            string text = "Test scrolling";
            var model = TextElementModels.SettingsPieceElementModel(text);
            // Copying the flag into a local makes the lambda capture its value when the row is
            // built, not the property's value at tap time.
            bool scroll = UseScrollList;
            Func<IScreenContext> targetContext = () => new ListActionTestScreenContext(ListActionTestScreenContext.ListActionType.Scroll, scroll);

            return ListItems.PushContext(model, targetContext);

        }

        IListItem SelectionDrillDownItem()
        {
            string text = "Test programmatic selection";
            bool scroll = UseScrollList;
            Func<IScreenContext> targetContext = () => new ListActionTestScreenContext(ListActionTestScreenContext.ListActionType.Select, scroll);

            return ListItems.PushContext(text, targetContext);

        }

        IListItem ResizeDrillDownItem()
        {
            string text = "Test resizing";
            bool scroll = UseScrollList;
            Func<IScreenContext> targetContext = () => new TestListResizingScreenContext(scroll);

            return ListItems.PushContext(text, targetContext);

        }
        IListItem ReloadDrillDownItem()
        {
            string text = "Reloading";
            bool scroll = UseScrollList;
            Func<IScreenContext> targetContext = () => new TestListReloadingScreenContext(scroll);

            return ListItems.PushContext(text, targetContext);

        }
        /// <summary>
        /// Rows come out in this order on every enumeration. Section 4 reuses PlainItem(1), so "Row
        /// 1" appears twice in the list.
        /// </summary>
        public override IEnumerable<IListItem> GetRowsForModel()
        {
            yield return SectionTitle(1);
            yield return ScrollDrilldownItem();
            yield return SelectionDrillDownItem();
            yield return RecursiveDrilldownItem();
            yield return ResizeDrillDownItem();
            yield return ReloadDrillDownItem();
            yield return SectionTitle(2);
            yield return CreateTWHItem(AccessoryType.None);
            yield return CreateTWHItem(AccessoryType.InfoButton);
            yield return CreateTWHItem(AccessoryType.Submenu);
            yield return CreateTWHItem(AccessoryType.Other);
            yield return SectionTitle(3);
            yield return PlainItem(1);
            yield return PlainItem(2);
            yield return PlainItem(3);
            yield return SectionTitle(4);
            yield return PlainItem(1);
        }
        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            string title = UseScrollList ? "ScrollList" : "List";
            // "reload" is the right-button text, and RightButtonPressed handles the press.
            TitleBarInfo result = new TitleBarInfo(title, "reload", null);
            return result;
        }
        public override IListViewModel CreateListViewModel()
        {
            // The base class builds the model, and only the scroll-element choice is changed here.
            IListViewModel model = base.CreateListViewModel();
            model.UseScrollElement = UseScrollList;
            return model;
        }
        public override void SelectItem(IListItem selectedItem, int position, object data)
        {
            // Only forwards to the base selection handling.
            base.SelectItem(selectedItem, position, data);
        }
        public override void RightButtonPressed()
        {
            var model = GetListViewModel();
            // The right title-bar button triggers a native reload on the list view model returned
            // by GetListViewModel.
            model.NativeReload(false);
        }
        public override ScreenContextType GetScreenContextType()
        {
            // Marks this screen as a root context.
            ScreenContextType type = ScreenContextType.Root;
            return type;
        }
    }
}
