/*
 * A test element that shows the same text at font sizes 100 and 200, side by side and aligned on
 * their baseline. Coloured backgrounds make their boxes easy to compare. The constructor builds
 * both text children, DoGetDefaultChildren exposes them, and Layout places them in a single row
 * after the base layout runs.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;


namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    public class MultiTextElementTest : Element
    {
        public MultiTextElementTest() : base(null)
        {
            CreateChildren();
        }

        public const string Text = "qAz";

        public TextElement BaselineElementSmall { get; set; }
        public TextElement BaselineElementBig { get; set; }

        public void CreateBigTextChild()
        {
            // Each child is created with this element as its first argument, and a nested object
            // initializer sets its vertical alignment to Baseline on AttributedText.
            var baselineElement = new TextElement(this, Text, new CommonFont(200))
            {
                AttributedText =
                {
                    VerticalAlignmentQ = VerticalAlignmentEnum.Baseline
                }
            };
            baselineElement.SetBackgroundColor(Color.Olive);
            BaselineElementBig = baselineElement;
        }

        public void CreateSmallTextChild()
        {
            var baselineElement = new TextElement(this, Text, new CommonFont(100))
            {
                AttributedText =
                {
                    VerticalAlignmentQ = VerticalAlignmentEnum.Baseline
                }
            };
            baselineElement.SetBackgroundColor(Color.Orange);
            BaselineElementSmall = baselineElement;
        }



        public void CreateChildren()
        {
            CreateSmallTextChild();
            CreateBigTextChild();
        }



        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var result = new List<IElement>()
            {
            BaselineElementBig,
            BaselineElementSmall 
            };
            return result;
        }

        public override void Layout(RectangleF available)
        {
            base.Layout(available);

            var theRow = new List<IElement>
            {
                BaselineElementBig,
                BaselineElementSmall
            };
            // One weight is given per child, both 1, in the same order as the list: big first,
            // then small.
            this.ArrangeChildrenInRow(theRow, new[] { 1f, 1f });
        }
    }
}
