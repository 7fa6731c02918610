using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    internal class InvalidationTestContainerElement : BorderedElement
    {
        public InvalidationTestContainerElement()
        {
            // The toggle changes both elements but invalidates only the inner one on purpose, so
            // redraw of the outer one is left to the platform.
            var s = @"When you toggle, this test sets the text and color of the inner and outer elements. " +
                @"It then invalidates the inner element only. The outer element may or may not be updated; we make no promises.";
            var t1 = new TextElement(
                s,
                CommonFonts.TextScreenFont()
            );
            Explanation = t1;
            var t2 = new TextElement("yellow");
            t2.SetPadding(ThicknessF.ProportionalThicknessCM(.1f));
            ActiveChild = new ChildedElement<TextElement>(t2);
            YellowState = true;
            this.SetPadding(ThicknessF.ProportionalThicknessCM(.15f));
            this.SetBackgroundColor(Color.LightGreen);
            UpdateUI();
        }

        public TextElement Explanation { get; set; }
        public ChildedElement<TextElement> ActiveChild { get; set; }
        public bool YellowState { get; set; }

        public string Text(bool yellow)
        {
            if (yellow)
            {
                return "yellow";
            } else
            {
                return "blue";
            }
        }

        public Color MyColor(bool yellow)
        {
            if (yellow)
            {
                return Color.Yellow;
            } else
            {
                return Color.Blue;
            }
        }

        /// <summary>
        /// Each outer color channel is pulled toward white: with divisor 5 the offset is 204, so
        /// pure yellow (255,255,0) becomes (255,255,204), a pale tint.
        /// </summary>
        public void UpdateUI()
        {
            bool yellow = YellowState;
            var text = Text(yellow);
            var color = MyColor(yellow);
            int divisor = 5;
            int offset = 255 - 255 / divisor;
            var color2 = Color.FromArgb(
                color.A,
                offset + color.R / divisor,
                offset + color.G / divisor,
                offset + color.B / divisor);
            ActiveChild.SetBackgroundColor(color2);
            Func<CoreFont> formatter = () => CommonFonts.ProportionalFont(1.2f);
            var at = new AttributedString(text, formatter, Color.Black);
            // A fresh draw action captures the new text each time, since a captured string would
            // otherwise keep showing the old state.
            ActiveChild.DrawAction =
                g => g.DrawTextAtAlignmentPoint(at, 0f, 0f);
            var child = ActiveChild.Child;
            child.Text = text;
            // Black text on yellow and white text on blue keep the label readable in both states.
            child.TextColor = yellow ? Color.Black : Color.White;
            child.SetBackgroundColor(color);
            child.Invalidate();
        }

        public void Toggle()
        {
            YellowState = !YellowState;
            UpdateUI();
        }

        /// <summary>
        /// The lower child's minimum height is whatever the explanation leaves, so the two fill the
        /// interior together.
        /// </summary>
        public override void MeasureChildren(SizeF internalAvailable)
        {
            Explanation.Measure(internalAvailable);
            float ex = Explanation.Measured.Height;
            var childHeight = internalAvailable.Height - ex;
            ActiveChild.MinHeight = childHeight;
            ActiveChild.MinWidth = internalAvailable.Width;
            ActiveChild.Measure(internalAvailable);
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var e = Explanation;
            var es = e.Measured;
            e.Arrange(es);
            // The lower child starts right under the explanation; an explanation taller than the
            // interior gives it a negative height.
            var childFrame = new RectangleF(
                0.0f,
                es.Height,
                internalSize.Width,
                internalSize.Height - es.Height
            );
            ActiveChild.Arrange(childFrame);
        }

        public override IEnumerable<IElement> GetDefaultChildren()
        {
            yield return Explanation;
            yield return ActiveChild;
        }
    }
}
