/*
 * A purple text element starting at "1" that sizes itself to the bounding size of its own text and
 * ignores any assigned size, because DoArrange returns Measured. Grow and GrowFont change the text
 * or the global font size mode and then call ReLayout. ReLayout clears layout, measures again,
 * arranges at the new size and invalidates.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using System;
using System.Drawing;
namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    internal class GrowingTextElement : TextElement
    {
        // test elment used to see whether the touch bounds on buttons
        // gets updated when its text changes
        public GrowingTextElement(IElement parent)
            : base(parent, "1", () => CommonFonts.ProportionalFont(2.0f), Color.Purple)
        {
            N = 1;
            SetBackgroundColor(Color.White);
            FixSize();
        }

        public int N { get; set; }
        public void FixSize()
        {
            var s2 = AttributedText;
            var s1 = WJOperatingSystem.TS.BoundingSize(s2, false);
            Measured = s1;
        }

        public override SizeF DoArrange(SizeF assigned)
        {
            return Measured;
        }

        public void ReLayout()
        {
            ClearLayout(true);
            FixSize();
            this.Arrange(Measured);
            Invalidate();
        }

        public void Grow()
        {
            N++;
            // Appends the new counter value, so the text goes "1", "12", "123", and so on.
            Text += N.ToString();
            ReLayout();
        }

        public void GrowFont()
        {
            GlobalCalculatorSettings.G.FontSizeMode++; 
            ReLayout();
        }
    }
}
