/*
 * A fixed-width row element that draws a toolbar. Its height is pinned to the main screen's
 * ScreenCM value for 0.8. Each child slot is as wide as that height truncated to an integer.
 * Drawing adds a vertical gradient between the model's top and bottom colors. The color properties
 * read and write straight through to the model.
 */
using Zenmerio.Calculator.Core.Graphics;
namespace Zenmerio.Common.Graphics.Bars {
    using System.Drawing;

    using Common.Graphics;

    using Contexts;

    public class ToolbarElement : FixedWidthRowElement<ToolbarButtonElement>, IBarElement {
        public ToolbarElement(IElement parent, ToolbarModel model) : base(parent) {
            var height = Screen.MainScreen.ScreenCM(0.8f, true);
            // Equal minimum and maximum heights keep layout from stretching or shrinking the bar.
            MinHeight = MaxHeight = (LinearMeasure)height;
            Model = model;
            CreateChildren();
        }

        public ToolbarModel Model { get; set; }
        public int SuggestedButtonWidth { get; set; }

        public void CreateChildren() {
            Children.Clear();
            var children = Children;
            foreach (var item in Model.Items) {
            }

        }
        public override int? GetWidthForChild(ToolbarButtonElement child, int childIndex, float myInternalWidth) {
            return (int)MinHeight;
        }

        public Color TopColor { get => Model.TopColor; set => Model.TopColor = value; }
        public Color BottomColor { get => Model.BottomColor; set => Model.BottomColor = value; }

        public override void LocalDraw(GraphicsContext g) {
            // The base drawing runs first, so the gradient is painted on top of it.
            base.LocalDraw(g);
            var topColor = TopColor;
            var bottomColor = BottomColor;
            var bounds = this.Bounds();
            g.DrawVerticalGradient(topColor, bottomColor, bounds);
        }
    }
}
