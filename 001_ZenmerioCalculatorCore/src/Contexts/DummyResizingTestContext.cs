/*
 * Shows a ResizingTestElement, and its two title bar buttons move that element's bar. The left
 * button switches the bar between top and bottom and keeps its visibility. The right button shows
 * or hides the bar and keeps its side.
 */
using Zenmerio.Calculator.Core.Graphics.TestGraphics; 
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class DummyResizingTestContext : ScreenContext
    {
        public DummyResizingTestContext() {
        }
        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.WithButtons("Resizing", "Show/Hide", "Top/Bot");
        }

        private ResizingTestElement GetResizingTestElement()
        {
            // The handlers use this result without a null check, so they depend on CreateElement
            // having produced a ResizingTestElement.
            return GetElement() as ResizingTestElement;
        }

        public override void LeftButtonPressed()
        {
            var element = GetResizingTestElement();
            var visible = element.BarIsOnScreen();
            var top = element.BarIsTop();
            // The side is passed first and visibility second. For example, a visible bar at the
            // top becomes a visible bar at the bottom, and ReLayoutInPlace then lays out the new
            // position.
            element.MoveBar(!top, visible);
            element.ReLayoutInPlace();
        }

        public override void RightButtonPressed()
        {
            var element = GetResizingTestElement();
            var visible = element.BarIsOnScreen();
            var top = element.BarIsTop();
            // Keeps the side and toggles visibility. A visible top bar becomes a hidden top bar.
            element.MoveBar(top, !visible);
            element.ReLayoutInPlace();
        }

        protected override IElement CreateElement()
        {
            var element = new ResizingTestElement(null);
            return element;
        }
    }
}
