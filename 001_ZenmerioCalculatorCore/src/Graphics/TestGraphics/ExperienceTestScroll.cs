/*
 * Test scroll container and content element. The container takes whatever space it is offered and
 * starts its content at 400 by 500. Each timer tick calls GrowContent, which adds 100 to both
 * content dimensions and remeasures. The content draws two horizontal bands and a caption over its
 * arranged box, and the corner helpers ask the scroller to show a 1 by 1 rectangle at a corner of
 * the content.
 */
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Timers;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    public class ExperienceTestScrollContainerElement : ScrollElement<ExperienceTestScrollContentElement>
    {
        public ExperienceTestScrollContainerElement(IElement parent) : base(parent, ScrollDirection.Both)
        {
            SetBackgroundColor(Color.RosyBrown);
            var content = new ExperienceTestScrollContentElement(this);
            ContentElement = content;
            ContentWidth = 400;
            ContentHeight = 500;
            content.Width = ContentWidth;
            content.Height = ContentHeight;

            // The timer is kept in MyTimer, so the element holds a reference to it for its own
            // lifetime.
            Timer mytimer = new Timer(o => GrowContent(), null, 2000, 2000,false);
            MyTimer = mytimer;
        }

        private Timer MyTimer { get; set; }

        public float ContentWidth { get; set; }
        public float ContentHeight { get; set; }

        /// <summary>
        /// Each call adds 100 to both dimensions: 400 by 500 becomes 500 by 600, then 600 by 700.
        /// Setting min and max to the same value fixes the size rather than bounding it. The tree
        /// is remeasured before the content is invalidated.
        /// </summary>
        public void GrowContent()
        {
            var elem = ContentElement;
            ContentWidth += 100;
            ContentHeight += 100;

            elem.MaxWidth = ContentWidth;
            elem.MinWidth = ContentWidth;
            elem.MaxHeight = ContentHeight;
            elem.MinHeight = ContentHeight;

            RemeasureTree();
            elem.Invalidate();
        }


        /// <summary>
        /// Returns the available size unchanged, so the container's size does not depend on how
        /// large the content has grown.
        /// </summary>
        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            //This experiment is done to check the threading and the basic mechanics of scrolling and invalidation.
            return internalAvailable;
        }

        public void ScrollToTopLeft() => ScrollToCorner(false, false);
        public void ScrollToTopRight() => ScrollToCorner(true, false);
        public void ScrollToBottomLeft() => ScrollToCorner(false, true);
        public void ScrollToBottomRight() => ScrollToCorner(true, true);

        /// <summary>
        /// Asks the native scroller to show a 1 by 1 rectangle at that corner of the arranged
        /// content, e.g. (399, 499) for the bottom right of 400 by 500 content.
        /// </summary>
        private void ScrollToCorner(bool right, bool bottom)
        {
            // Max(0, …) keeps an empty arrangement at 0 instead of -1.
            var size = ContentElement.Arranged.Size;
            var x = right ? System.Math.Max(0, size.Width - 1) : 0;
            var y = bottom ? System.Math.Max(0, size.Height - 1) : 0;
            RequestScroll(new ScrollViewScrollModel(new ScrollViewScrollRectangle(new RectangleF(x, y, 1, 1)), true));
        }
    }
}

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    public class ExperienceTestScrollContentElement : ScrollContentElement
    {
        public ExperienceTestScrollContentElement(IElement parent) : base(parent)
        {
            SetBackgroundColor(Color.Salmon);
        }

        public override void Arrange(RectangleF assigned)
        {
            base.Arrange(assigned);
            var extent = Arranged;
        }

        public void DrawStripes(GraphicsContext g)
        {
            var box = Arranged;
            var size = box.Size;
            // Each band is a quarter of the box height thick and is centred at one quarter and
            // three quarters of the height. A 500-high box gives 125-thick lines at y 125 and 375.
            float height = size.Height / 4;
            float width = size.Width;

            g.SetStrokeWidth(height);
            g.DrawLine(0, height, width, height, Color.Tan);
            g.DrawPath();

            g.DrawLine(0, 3*height, width, 3*height, Color.Yellow);
            g.DrawPath();

            var font = CommonFonts.AdjustedProportionalFont(1.4f);
            AttributedString mystring = new AttributedString("Test Scroll Element",font, Color.White);
            g.DrawTextXY(mystring, 100, 100);
        }



        public override void LocalDraw(GraphicsContext g)
        {
            // The base draws first, so the stripes and caption appear on top of whatever the base
            // paints.
            base.LocalDraw(g);
            DrawStripes(g);
        }
    }
}
