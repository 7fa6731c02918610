/*
 * Builds a test screen in which buttons add native element trees to an
 * AddNativeChildTestParentElement, remove a child, or relayout. The button callbacks all act on
 * the one parent shown as the wrapper's content.
 */
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal class AddNativeTreeTestContext : ScreenContext
    {
        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles("Add Tree");
        }

        protected override IElement CreateElement()
        {
            var wrapper = new AddNativeChildTestParentElement(null);
            var add = new TestWrapperElementButtonModel("add tree", () => { wrapper.AddNativeTree(); });
            // Although the variable is named remove, this button is labelled "btn tree" and calls
            // AddNativeButtonTree.
            var remove = new TestWrapperElementButtonModel("btn tree",
                () => { wrapper.AddNativeButtonTree(); });
            // This is the button that actually removes a child, through RemoveNativeChildElement.
            var remove2 = new TestWrapperElementButtonModel("remove", () => { wrapper.RemoveNativeChildElement(); });
            var relayout = new TestWrapperElementButtonModel("relayout", () => { wrapper.ReLayoutInPlace(); });

            var element = TestWrapperElementWithButtons.FromContentAndButtonModels(
                null, wrapper, new[] {add, remove, remove2, relayout});
            return element;
        }

        public AddNativeTreeTestContext()
        {
        }
    }
}
