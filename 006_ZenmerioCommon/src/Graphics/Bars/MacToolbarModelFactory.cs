/*
 * Builds a toolbar model for a screen context as an ordered list of items. A back button comes
 * first when a parent screen exists. When the context has title bar info, there follow an optional
 * left button, a space, the title item with its own trailing space when present, and an optional
 * right button. Button actions are closures over the context. The factory's two colors are copied
 * onto each model it returns.
 */
namespace Zenmerio.Common.Graphics.Bars {
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    using Common.Tabs;

    using Contexts;

    public class MacToolbarModelFactory : BarModelFactory {

        public Color TopColor { get; set; }
        public Color BottomColor { get; set; }

        public ToolbarModel CreateToolbarModel(IScreenContext context) {
            var items = new List<IToolbarItem>();
            // A null context yields neither title info nor a parent, so the result is an empty
            // toolbar that still carries the colors.
            var titleBarInfo = context is null ? null : context.GetTitleBarInfo(false);
            var parent = context?.GetParentScreenContext(true);
            if (parent != null) {
                var parentTitleBarInfo = parent.GetCurrentScreenContext()?.GetTitleBarInfo(true);
                // The back label is the parent's first possible title, or "Back" when there is
                // none.
                var backButtonTitle = parentTitleBarInfo?.PossibleTitles?.FirstOrDefault() ?? "Back";
                var backButtonBitmapPath = OSWidgets.Current.ToolbarBackButtonBitmapName();
                void BackButtonPressed() {
                    context.Pop(false);
                }
                var backItem = ToolbarButtonModels.Create(
                    backButtonTitle,
                    backButtonBitmapPath,
                    BackButtonPressed,
                    ToolbarButtonModelType.General);

                items.Add(backItem);
            }
            if (titleBarInfo != null) {
                var leftButtonTitle = titleBarInfo.LeftButtonTitle;
                var rightButtonTitle = titleBarInfo.RightButtonTitle;
                // The as cast gives null for title info that is not an EditableTitleBarInfo, and
                // that null is passed on to the helper.
                IToolbarItem middle = ToolbarElementItems.EditableTitle(titleBarInfo as EditableTitleBarInfo);
                Tab tab = context.GetAncestorTab();
                // Left and right buttons share one bitmap path, looked up from the context's
                // ancestor tab.
                var bitmapPath = AppEnvironment.PlatformApp.GetBitmapPath(tab);
                if (leftButtonTitle is not null) {
                    void LeftButtonPressed() {
                        context.LeftButtonPressed();
                    }
                    var leftItem = ToolbarButtonModels.Create(
                        leftButtonTitle,
                        bitmapPath,
                        LeftButtonPressed,
                        ToolbarButtonModelType.General);
                    items.Add(leftItem);
                }
                // This space is added whenever title info exists, so the title and right button
                // always follow it.
                var leftSpace = new ToolbarSpaceItem();
                items.Add(leftSpace);
                if (middle != null) {
                    items.Add(middle);
                    var rightSpace = new ToolbarSpaceItem();
                    items.Add(rightSpace);
                }
                if (rightButtonTitle is not null) {
                    void RightButtonPressed() {
                        context.RightButtonPressed();
                    }
                    var rightButton = ToolbarButtonModels.Create(
                        rightButtonTitle,
                        bitmapPath,
                        RightButtonPressed,
                        ToolbarButtonModelType.General);
                    items.Add(rightButton);
                }
            }
            // Removes any null entries before the model is built.
            items.RemoveAll(i => i is null);
            var result = new ToolbarModel(items, titleBarInfo) {
                TopColor = TopColor,
                BottomColor = BottomColor,
            };
            return result;
        }

        public override IBarModel CreateBarModel(IScreenContext context) {
            return CreateToolbarModel(context);
        }
    }
}
