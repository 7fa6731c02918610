/*
 * Constructor of the invalidation test container. It builds an explanation text and a padded
 * "yellow" text element wrapped in a ChildedElement, then sets YellowState to true. After that it
 * pads and colours the container and calls UpdateUI last, once all three properties are assigned.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    partial class InvalidationTestContainerElement
    {
        public InvalidationTestContainerElement() : base(null)
        {
            var s = @"When you toggle, this test sets the text and color of the inner and outer elements. " +
                @"It then invalidates the inner element only. The outer element may or may not be updated; we make no promises.";
            var t1 = new TextElement(
                this,
                s,
                CommonFonts.TextScreenFont()
            );
            Explanation = t1;
            // The inner text gets 0.1 cm padding and the container gets 0.15 cm.
            var t2 = new TextElement(null, "yellow");
            t2.SetPadding(ThicknessF.ProportionalThicknessCM(.1f));
            ActiveChild = new ChildedElement<TextElement>(this, t2);
            YellowState = true;
            this.SetPadding(ThicknessF.ProportionalThicknessCM(.15f));
            this.SetBackgroundColor(Color.LightGreen);
            UpdateUI();
        }

        public TextElement Explanation { get; set; }
        public ChildedElement<TextElement> ActiveChild { get; set; }
        public bool YellowState { get; set; }
    }
}
