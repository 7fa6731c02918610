/*
 * Makes a tab bar button by putting an invisible pressable overlay over a BarButtonContentElement.
 * The overlay takes its size from the content, and it forwards selection to the content.
 */
using System;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TabBars
{
    internal class BarButtonElement:InvisibleButtonOverlayElement
    {
        /// <summary>
        /// Private, so that every instance wraps a BarButtonContentElement; the public constructor
        /// builds one from the bar item.
        /// </summary>
        private BarButtonElement(BarButtonContentElement content, Action press):base(content,press)
        {
            
        }
        
        public BarButtonElement(BarItem item,Action press) : this(new BarButtonContentElement(item), press)
        {
        }
        
        /// <summary>
        /// Uses 'as', so the result is null if the content is of another type; SetSelected would
        /// then throw.
        /// </summary>
        public BarButtonContentElement GetBarButtonContentElement()
        {
            var content=this.GetContentElement();
            var bbce=content as BarButtonContentElement;
            return bbce;
        }
        
        /// <summary>
        /// Ignores the available size and copies the content's measured size, so the content must
        /// already be measured, as the method name implies.
        /// </summary>
        public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
        {
            var content=this.GetContentElement();
            var s0=content.Measured;
            var s=s0.ToSizeL();
            return s;
        }
        
        public void SetSelected(bool selected)
        {
            var content = this.GetBarButtonContentElement();
            content.SetSelected(selected);
        }
    }
}
