/*
 * Test element that hosts one ToggleElement with a random starting state, centres it during layout
 * and draws "On" or "Off" text in red. Draw renders the base element first and then the text. The
 * text is read from the toggle each time it is drawn, so it follows the toggle's current state.
 * The text position comes from a fixed x offset and a y offset scaled from the font size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    class TestToggleElementHolder : Element
    {
        public TestToggleElementHolder() : base(null)
        {
            // Next(2) returns 0 or 1, so the toggle starts on in about half of the constructed
            // holders.
            Random random = new Random();
            int randomNumber = random.Next(2);
            bool choice = randomNumber == 1;

            // The holder is passed as the toggle's parent.
            ToggleElement = new ToggleElement(this, choice);
        }

        public ToggleElement ToggleElement { get; set; }

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            // The toggle is the only default child.
            List<IElement> toReturn = new List<IElement>() { this.ToggleElement };
            return toReturn;
        }

        public override void Layout(RectangleF available)
        {
            // Base layout runs first, then the toggle is placed inside the same area.
            base.Layout(available);

            IElement element = ToggleElement;
            float width = (float)element.Width;
            float height = (float)element.Height;

            float availableWidth = available.Width;
            float availableHeight = available.Height;

            // Example: an area of 300x200 and a toggle of 60x30 give x = 120 and y = 85.
            // available.X and available.Y are not added to these offsets.
            float x = ((availableWidth - width) / 2f).RoundToFloat();
            float y = ((availableHeight - height) / 2f).RoundToFloat();

            RectangleF bounds = new RectangleF(x, y, width, height);

            element.Layout(bounds);
        }

        public string OnOffText
        {
            get
            {
                var element = ToggleElement;
                // The state is read on every access, so the label matches the toggle at the moment
                // it is drawn.
                bool on = element.GetOn();

                string toReturn = on ? "On" : "Off";
                return toReturn;
            }
        }

        public PCLFont Font
        {
            get
            {
                // A new proportional font at scale 1 is requested on every access.
                var toReturn = PCLFonts.ProportionalFont(1f);
                return toReturn;
            }
        }

        public System.Drawing.Color TextColor
        {
            get
            {
                var toReturn = Color.Red;
                return toReturn;
            }
        }

        public AttributedString AttributedOnOffText
        {
            get
            {
                string text = OnOffText;
                var font = Font;
                var textColor = TextColor;

                var toReturn = new AttributedString(text, font, textColor);
                return toReturn;
            }
        }

        public float TextX
        {
            get
            {
                // The x offset is fixed at 20 whatever the element's width.
                var toReturn = 20;
                return toReturn;
            }
        }

        public float TextY
        {
            get
            {
                var font = Font;
                float size = font.PointSize;
                // Example: a 20-point font gives y = 16.
                float toReturn = size * 0.8f;
                return toReturn;
            }
        }

        public override void Draw(GraphicsContext g)
        {
            // The base element is drawn first so the label is painted over it.
            base.Draw(g);

            var text = AttributedOnOffText;
            float x = TextX;
            float y = TextY;

            g.DrawText(text, new PointF(x, y));
        }
    }
}
