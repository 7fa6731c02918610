/*
 * Builds a test screen that places an AddNativeChildTestParentElement inside a wrapper with four
 * buttons. Each button's callback calls one method on that same parent, to add, remove or move a
 * child or to lay it out again.
 */
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal class AddNativeChildTestContext : ScreenContext
    {
        protected override IElement CreateElement()
        {
            // The button lambdas capture this local, so every callback acts on the single parent
            // instance that is placed in the wrapper.
            var wrapper = new AddNativeChildTestParentElement(null);
            var add = new TestWrapperElementButtonModel("add child", () => { wrapper.AddNativeChildElement(); });
            var remove = new TestWrapperElementButtonModel("remove", () => { wrapper.RemoveNativeChildElement(); });
            var move = new TestWrapperElementButtonModel("move child", () => { wrapper.MoveNativeChildElement(); });
            var relayout = new TestWrapperElementButtonModel("relayout", () => { wrapper.ReLayoutInPlace(); });

            // Buttons are passed in the order add, remove, move, relayout.
            var element = TestWrapperElementWithButtons.FromContentAndButtonModels(
                null, wrapper, new[] {add, remove, move, relayout});
            return element;
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles("Add child");
        }

        public AddNativeChildTestContext()
        {
        }
    }
}
