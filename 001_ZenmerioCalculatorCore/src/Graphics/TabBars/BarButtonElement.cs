using System;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TabBars
{
    /// <summary> Not to be confused with <see cref="BarButtonContentElement"/>!!
    /// This element displays a button within a tab bar.  A button is the content element of a
    /// <see cref="BarButtonElement"/>, and when it is pressed the button tells this
    /// <see cref="BarButtonElement"/> to perform a pressed action. </summary>
    internal class BarButtonElement : InvisibleButtonOverlayElement
    {
        private BarButtonElement(IElement parent, Func<IElement, BarButtonContentElement>
            createContent, Action press)
            : base(parent, createContent, press)
        { }
        

        public BarButtonContentElement GetBarButtonContentElement()
        {
            return GetContentElement() as BarButtonContentElement;
        }

        public BarButtonElement(IElement parent, BarItem item, Action press)
            : this(parent, (e) => new BarButtonContentElement(e, item), press)
        { }

        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
        {
            // The button is exactly as large as its content, so the content's fixed width passes
            // through to the bar.
            return GetContentElement().Measured;
        }

        public void SetSelected(bool selected)
        {
            GetBarButtonContentElement().SetSelected(selected);
        }
    }
}
